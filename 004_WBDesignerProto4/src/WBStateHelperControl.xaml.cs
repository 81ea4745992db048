/*
 * Previews where a new state would be placed. From the mouse position it picks a grid cell and
 * hides itself when a state of the initial size would collide there; otherwise it sizes and places
 * itself on the canvas at that cell. X and Y keep the last cell, which
 * CanAddStateAtActuallPosition tests, so that answer follows the latest RenderByMousePosition
 * call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    public partial class WBStateHelperControl : UserControl
    {
        /// <summary>
        /// Last computed grid cell; it stays at 1, 1 until RenderByMousePosition first runs.
        /// </summary>
        public int X = 1;
        public int Y = 1;

        public WBStateHelperControl()
        {
            InitializeComponent();
        }

        public void RenderByMousePosition(int viewX, int viewY, int viewZ, double transformX, double transformY, double mouseX, double mouseY)
        {
            //calculo dos dados para manipulação manual
            X = viewX + (int)System.Math.Round((mouseX - (WBObjectManager.windowWidth / 2d)) / (30d * viewZ / 100d) + -2); //tamanho width inicial do state
            Y = viewY + (int)System.Math.Round((mouseY - (WBObjectManager.windowHeight / 2d)) / (30d * viewZ / 100d) + -1); //tamanho height inicial do state

            // The cell is shifted by half the initial state size, rounded down, before the
            // collision test uses it.
            X += (int)System.Math.Floor(WBObjectManager.initialStateWidth / 2d);
            Y += (int)System.Math.Floor(WBObjectManager.initialStateHeight / 2d);

            // verificar se é possível adicionar o state aqui
            if (WBObjectManager.wbStateMetaCollection.AreCollidatingStatesWhenAdding(X, Y, WBObjectManager.initialStateWidth, WBObjectManager.initialStateHeight))
            {
                Visibility = Visibility.Collapsed;
                return;
            }
            else
            {
                Visibility = Visibility.Visible;
            }

            // Placement reverses the cell formula with the same scale and the -2 and -1 offsets,
            // then adds the transform offsets.
            double currWidth = WBObjectManager.initialStateWidth * 30d * viewZ / 100d;
            double currHeight = WBObjectManager.initialStateHeight * 30d * viewZ / 100d;
            double newX = (WBObjectManager.windowWidth / 2d) + (((double)X - (double)viewX + -2) * 30d * viewZ / 100d);
            double newY = (WBObjectManager.windowHeight / 2d) + ((Y - (double)viewY + -1) * 30d * viewZ / 100d);

            newX += transformX;
            newY += transformY;

            // Set the Canvas.Left attached property of 
            // the control to the new value.
            SetValue(Canvas.LeftProperty, newX);

            // Set the Canvas.Top attached property.
            SetValue(Canvas.TopProperty, newY);

            Width = currWidth;
            Height = currHeight;
            // The corner radius scales with WBObjectManager.wbDesigner.ViewZ rather than with the
            // viewZ argument.
            rectMain.RadiusX = 10d * WBObjectManager.wbDesigner.ViewZ / 100d;
            rectMain.RadiusY = 10d * WBObjectManager.wbDesigner.ViewZ / 100d;
        }

        public bool CanAddStateAtActuallPosition()
        {
            return !WBObjectManager.wbStateMetaCollection.AreCollidatingStatesWhenAdding(X, Y, WBObjectManager.initialStateWidth, WBObjectManager.initialStateHeight);
        }
    }
}
