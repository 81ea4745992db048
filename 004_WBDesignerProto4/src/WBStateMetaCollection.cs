using System;
using System.Collections.Generic;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using System.IO.IsolatedStorage;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization.Json;

namespace WBDesignerProto4
{
    /// <summary>
    /// Kolekcja obiektów WBStateMeta,
    /// określa ona informacje o stanach
    /// </summary>
    public class WBStateMetaCollection : List<WBStateMeta>
    {
        /// <summary>
        /// Znajduje obiekt WBStateMeta o przekazanym GUID
        /// </summary>
        public WBStateMeta this[Guid guid]
        {
            // Linear scan by GUID; returns the first match, so with duplicate GUIDs later entries
            // are never reached.
            get
            {
                for (int i = 0; i < this.Count; i++)
			    { //porównanie GUID
                    if (this[i].GUID.Equals(guid))
				        return this[i];
   			    }
                // No state with this GUID gives null, so callers must check before use.
                return null;
            }
        }

        /// <summary>
        /// Sprawdza czy na podanej pozycji będzie się kolidować z jakimś innym state
        /// </summary>
        /// <param name="x">pozycja x stanu, który będzie na testowany na pozycji zderzenia</param>
        /// <param name="y">pozycja y stanu, który będzie na testowany na pozycji zderzenia</param>
        /// <param name="wbStateMetaToCheck">state, który trzeba sprawdzić na kolizje</param>
        /// <returns></returns>
        public bool AreCollidatingStates(int x, int y, WBStateMeta wbStateMetaToCheck)
        {
            // Only the size of the checked state is used; its own stored position is ignored in
            // favour of the candidate x, y.
            int actStateWidth = wbStateMetaToCheck.StateWidth;
            int actStateHeight = wbStateMetaToCheck.StateHeight;
            
            //sprawdizamy kolizje z innymi stanami
            foreach (WBStateMeta wbStateMeta in this)
            {
                // Skipping the checked state itself keeps it from colliding with its own old place
                // while it is moved.
                if (wbStateMeta != wbStateMetaToCheck)
                {
                    // Right and bottom edges are inclusive, hence the -1: a state at x 3 with
                    // width 2 covers cells 3 and 4.
                    int iX = wbStateMeta.PositionX + wbStateMeta.StateWidth - 1;
                    int maxX = x + actStateWidth - 1;

                    int iY = wbStateMeta.PositionY + wbStateMeta.StateHeight -1;
                    int maxY = y + actStateHeight - 1;
                    

                    // Two inclusive ranges overlap when each one's end is at or past the other's
                    // start. A state at 3..4 and a candidate at 5..6 do not collide; a candidate
                    // at 4..5 does.
                    if (
                            iX >= x
                            && maxX >= wbStateMeta.PositionX
                            && iY >= y
                            && maxY >= wbStateMeta.PositionY
                        )
                    { //jest kolizja
                        return true;
                    }
                }
            }
            //sprawdzamy czy nie koliduj z action break pointami
            if (this._isCollidatingWithActionBreakPoints(x, y, actStateWidth, actStateHeight))
                return true;

            return false;
        }

        /// <summary>
        /// Znajduje najbliszą nie kolidującą pozycję wokół podanego punktu
        /// dla zdefinoowanego rozmiaru - wbStateMetaToCheck.StateWidth,wbStateMetaToCheck.StateHeight
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="wbStateMetaToCheck"></param>
        /// <returns></returns>
        public List<int> FindNearestNotCollidatingPosition(int x, int y, WBStateMeta wbStateMetaToCheck)
        {
            // Result is always two items: x first, then y.
            List<int> resultList = new List<int>();

            // count is the ring distance from the start point; the search grows outward one cell
            // per round, so nearer positions win.
            int count = 0; //1 - w ten sposób chceemy by pozycja X i Y zawsze inkrementowały się w rosącej odległości
            // No upper bound: the loop ends only when a free spot is found, so a grid with no free
            // cell would never return.
            while (true) {
                // For ring count, j walks along the edge; the first four checks try the top and
                // bottom rows (y plus or minus count), the last four the left and right columns (x
                // plus or minus count). At count 0 all eight tries are the start point itself.
                for (int j = 0; j <= count; j++)
                {
                    // The order of these checks fixes the tie-break between spots at equal
                    // distance: positive y and positive x are tried first.
                    if (!this.AreCollidatingStates(x + j, y + count, wbStateMetaToCheck))
                    {
                        resultList.Add(x + j);
                        resultList.Add(y + count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x - j, y + count, wbStateMetaToCheck))
                    {
                        resultList.Add(x - j);
                        resultList.Add(y + count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x + j, y - count, wbStateMetaToCheck))
                    {
                        resultList.Add(x + j);
                        resultList.Add(y - count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x - j, y - count, wbStateMetaToCheck))
                    {
                        resultList.Add(x - j);
                        resultList.Add(y - count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x + count, y + j, wbStateMetaToCheck))
                    {
                        resultList.Add(x + count);
                        resultList.Add(y + j);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x + count, y - j, wbStateMetaToCheck))
                    {
                        resultList.Add(x + count);
                        resultList.Add(y - j);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x - count, y + j, wbStateMetaToCheck))
                    {
                        resultList.Add(x - count);
                        resultList.Add(y + j);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStates(x - count, y - j, wbStateMetaToCheck))
                    {
                        resultList.Add(x - count);
                        resultList.Add(y - j);
                        return resultList;
                    }
                }

                // Positions may go negative; nothing here limits the search to the grid's bounds.
                count++;
            }
        }

        /// <summary>
        /// sprawdza czy wystąpiłaby kolizja, gdy state zostanie zukładty na stateMoveY wysokości poniżej
        /// </summary>
        /// <param name="stateMoveY"></param>
        /// <param name="wbStateMetaToCheck"></param>
        /// <returns></returns>
        public bool AreCollidatingStatesWhileResize(int stateMoveY, WBStateMeta wbStateMetaToCheck)
        {
            // Only the height grows by stateMoveY; the position stays, so the state is tested as
            // if stretched downward.
            int actStateWidth = wbStateMetaToCheck.StateWidth;
            int actStateHeight = wbStateMetaToCheck.StateHeight + stateMoveY;
            int actPosX = wbStateMetaToCheck.PositionX;
            int actPosY = wbStateMetaToCheck.PositionY;

            //sprawdizamy kolizje z innymi stanami
            foreach (WBStateMeta wbStateMeta in this)
            {
                if (wbStateMeta != wbStateMetaToCheck)
                {
                    int iX = wbStateMeta.PositionX + wbStateMeta.StateWidth - 1;
                    int maxX = actPosX + actStateWidth - 1;

                    int iY = wbStateMeta.PositionY + wbStateMeta.StateHeight - 1;
                    int maxY = actPosY + actStateHeight - 1;


                    if (
                            iX >= actPosX
                            && maxX >= wbStateMeta.PositionX
                            && iY >= actPosY
                            && maxY >= wbStateMeta.PositionY
                        )
                    { //jest kolizja
                        return true;
                    }
                }
            }
            //sprawdzamy czy nie koliduj z action break pointami
            if (this._isCollidatingWithActionBreakPoints(actPosX, actPosY, actStateWidth, actStateHeight))
                return true;

            return false;
        }

        /// <summary>
        /// Zwraca stateMoveY, przycięte do momentu, w którym stan 
        /// przechodzi na "nie kolidującą" pozycję
        /// </summary>
        /// <param name="stateMoveY"></param>
        /// <param name="wbStateMetaToCheck"></param>
        /// <returns></returns>
        public int FindNearestNotCollidatingPositionWhileResize(int stateMoveY, WBStateMeta wbStateMetaToCheck)
        {
            // Shrinking or zero resize can never add a collision, so it is returned unchanged
            // without checks.
            if (stateMoveY <= 0)
                return stateMoveY;

            // Counting down from the requested growth gives the largest extension that still fits.
            for (int i = stateMoveY; i >= 0; i--)
            {
                if (!this.AreCollidatingStatesWhileResize(i, wbStateMetaToCheck))
                    return i;
            }

            // Reached only if even zero growth collides, i.e. the state already overlaps
            // something.
            return 0;
        }

        /// <summary>
        /// Sprawdza czy podany state przy przyjętej pozycji (x, y) mógłby zachodzić się
        /// na miejscem innego statu
        /// </summary>
        /// <param name="x">spozycja x wstawranego elementu</param>
        /// <param name="y">spozycja y wstawranego elementu</param>
        /// <param name="width">szerokość wstawianego elementu</param>
        /// <param name="height">wysokość wstawianego elementu</param>
        /// <returns></returns>
        public bool AreCollidatingStatesWhenAdding(int x, int y, int width, int height)
        {
            // Unlike AreCollidatingStates no state is skipped, because the new element is not yet
            // in the collection.
            foreach (WBStateMeta wbStateMeta in this)
            {
                int iX = wbStateMeta.PositionX + wbStateMeta.StateWidth - 1;
                int maxX = x + width - 1;

                int iY = wbStateMeta.PositionY + wbStateMeta.StateHeight - 1;
                int maxY = y + height - 1;


                if (
                        iX >= x
                        && maxX >= wbStateMeta.PositionX
                        && iY >= y
                        && maxY >= wbStateMeta.PositionY
                    )
                { //jest kolizja
                    return true;
                }
            }
            //sprawdzamy czy nie koliduj z action break pointami
            if (this._isCollidatingWithActionBreakPoints(x, y, width, height))
                return true;

            return false;
        }

        /// <summary>
        /// Metoda sprawdzająca czy ze sobą nie kolidują
        /// action break pointy
        /// i stany / inne action break pointy
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private bool _isCollidatingWithActionBreakPoints(int x, int y, int width, int height)
        {
            //sprawdzamy czy nie koliduje z action break pointami
            foreach (WBActionMeta wbActionMeta in WBObjectManager.wbActionMetaCollection)
            {
                foreach (WBActionBreakPointMeta actionBreakPointMeta in wbActionMeta.BreakPointList)
                {
                    // The +1 and -1 cancel; a break point is treated as the cells from PositionX-1
                    // to PositionX and PositionY-1 to PositionY, a 2 by 2 block ending at its
                    // position.
                    int ix1 = (actionBreakPointMeta.PositionX + 1) - 1;
                    int maxX1 = x + width - 1;
                    int maxX2 = actionBreakPointMeta.PositionX - 1;

                    int iy1 = (actionBreakPointMeta.PositionY + 1) - 1;
                    int maxY1 = y + height - 1;
                    int maxY2 = actionBreakPointMeta.PositionY - 1;

                    // Same inclusive overlap test as for states, using the break point's block
                    // from PositionX-1..PositionX and PositionY-1..PositionY.
                    if (
                            ix1 >= x
                            && maxX1 >= maxX2
                            && iy1 >= y
                            && maxY1 >= maxY2
                        )
                    { //jest kolizja
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda sprawdzająca czy ze sobą nie kolidują
        /// action break pointy
        /// i stany / inne action break pointy
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="breakPointMeta"></param>
        /// <returns></returns>
        private bool _isCollidatingWithActionBreakPoints(int x, int y, int width, int height, WBActionBreakPointMeta breakPointMeta)
        {
            //sprawdzamy czy nie koliduje z action break pointami
            foreach (WBActionMeta wbActionMeta in WBObjectManager.wbActionMetaCollection)
            {
                foreach (WBActionBreakPointMeta actionBreakPointMeta in wbActionMeta.BreakPointList)
                {
                    // Break points collide with each other only on exactly the same x, y; the
                    // moving break point itself is excluded.
                    if (
                            breakPointMeta != actionBreakPointMeta
                            && actionBreakPointMeta.PositionX == x
                            && actionBreakPointMeta.PositionY == y
                        )
                    { //jest kolizja
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda znajduje najbliższą "nie kolidującą" pozycję
        /// w stosunku do podanych współrzędnych
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="breakPointMeta"></param>
        /// <returns></returns>
        public List<int> FindNearestNotCollidatingPositionWhenActionBreakPointMove(int x, int y, WBActionBreakPointMeta breakPointMeta)
        {
            List<int> resultList = new List<int>();

            // Same outward ring search as FindNearestNotCollidatingPosition, but with break point
            // collision rules.
            int count = 0; //1 - w ten sposób chceemy by pozycja X i Y zawsze inkrementowały się w rosącej odległości
            // No upper bound: the loop ends only when a free spot is found.
            while (true)
            {
                for (int j = 0; j <= count; j++)
                {
                    if (!this.AreCollidatingStatesWhenActionBreakPointMove(x + j, y + count, breakPointMeta))
                    { 
                        resultList.Add(x + j);
                        resultList.Add(y + count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x - j, y + count, breakPointMeta))
                    { 
                        resultList.Add(x - j);
                        resultList.Add(y + count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x + j, y - count, breakPointMeta))
                    { 
                        resultList.Add(x + j);
                        resultList.Add(y - count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x - j, y - count, breakPointMeta))
                    { 
                        resultList.Add(x - j);
                        resultList.Add(y - count);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x + count, y + j, breakPointMeta))
                    { 
                        resultList.Add(x + count);
                        resultList.Add(y + j);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x + count, y - j, breakPointMeta))
                    { 
                        resultList.Add(x + count);
                        resultList.Add(y - j);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x - count, y + j, breakPointMeta))
                    { 
                        resultList.Add(x - count);
                        resultList.Add(y + j);
                        return resultList;
                    }
                    else if (!this.AreCollidatingStatesWhenActionBreakPointMove(x - count, y - j, breakPointMeta))
                    { 
                        resultList.Add(x - count);
                        resultList.Add(y - j);
                        return resultList;
                    }
                }
                count++;
            }
        }

        /// <summary>
        /// Metoda sprawdzajaca czy nie dojdzie do kolizji, gdy
        /// action break pointy beda ustawiane na podanych
        /// współrzędnych
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="breakPointMeta"></param>
        /// <returns></returns>
        public bool AreCollidatingStatesWhenActionBreakPointMove(int x, int y, WBActionBreakPointMeta breakPointMeta)
        {
            // A break point is sized as 2 by 2 cells.
            int width = 2;
            int height = 2;

            //sprawdzamy kolizje z innymi stanami
            foreach (WBStateMeta wbStateMeta in this)
            {
                int iX = wbStateMeta.PositionX + wbStateMeta.StateWidth - 1;
                // With width 2 the two -1 give maxX = x, so the break point spans x-1..x, matching
                // the block used in the check against break points.
                int maxX = x + width - 1 - 1;

                int iY = wbStateMeta.PositionY + wbStateMeta.StateHeight - 1;
                int maxY = y + height - 1 - 1;

                // x - 1 and y - 1 are the left and top of the break point's 2 by 2 block.
                if (
                        iX >= x - 1
                        && maxX >= wbStateMeta.PositionX
                        && iY >= y - 1
                        && maxY >= wbStateMeta.PositionY
                    )
                { //jest kolizja
                    return true;
                }
            }
            //sprawdzamy czy nie koliduj z action break pointami
            if (this._isCollidatingWithActionBreakPoints(x, y, width, height, breakPointMeta))
                return true;

            return false;
        }

        #region XAML
        /// <summary>
        /// Each state's own markup is concatenated inside one WBStateCollection element; an empty
        /// collection gives just the empty wrapper.
        /// </summary>
        public string GetXAML()
        {
            string returnString = "";

            returnString += "<WBDesignerProto4:WBStateCollection>";
            foreach (WBStateMeta wbStateMeta in this)
            {
                returnString += wbStateMeta.GetXAML();
            }
            returnString += "</WBDesignerProto4:WBStateCollection>";
        
            return returnString;
        }
        #endregion
    }
}
