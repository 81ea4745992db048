/*
 * Static manager for the designer's floating windows, with state shared by every caller.
 * RegisterWindow adds each window to a registry with its original z-index and a cascade index, and
 * that cascade index drives the offsets for new windows. SetFocusOnWindow raises the chosen window
 * above the others and switches visual states. If the window has a child window open, it blinks
 * the child's border instead. The blink alternates orange and original storyboards until a counter
 * runs out, and the shared fields below carry the current window and its saved colours between the
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public static partial class WBWindowsManager
    {
        private static WBWindowsRegistry openedWindows = new WBWindowsRegistry();
        private static WBWindowsRegistryEntry focusedWindow = null;

        // depth of slots allowed in our stratification, used up to 255 in the index
        private static Guid[] slotIndexes = new Guid[256];

        /// <summary>
        /// Pixels each cascade step shifts a window right and down.
        /// </summary>
        private const int WINDOW_OFFSET_X = 20;
        private const int WINDOW_OFFSET_Y = 20;
        /// <summary>
        /// Z-index given to the focused window, above ordinary windows' original values.
        /// </summary>
        private const int WINDOW_FOCUSED_ZINDEX = 20000;
        private const int WINDOW_MINIMIZED_ZINDEX = 30000;

        private static WBWindow currentWindow;
        private static SolidColorBrush windowBodyOriginalBrush;
        private static Color titleBarOriginalGradientStop1;
        private static Color titleBarOriginalGradientStop2;
        private static Storyboard animateToOrangeStoryboard;
        private static Storyboard animateToOriginalStoryboard;

        public static double GetOffsetX()
        {
            // The offset grows with the deepest cascade index: a maximum index of 3 gives 3 * 20 =
            // 60.
            return (openedWindows.GetMaxIndexInCascade() * WINDOW_OFFSET_X);
        }
        public static double GetOffsetY()
        {
            return (openedWindows.GetMaxIndexInCascade() * WINDOW_OFFSET_Y);
        }

        public static void RegisterWindow(WBWindow window)
        { 
            // add to list
            WBWindowsRegistryEntry newWindow = new WBWindowsRegistryEntry();
            newWindow.GUID = Guid.NewGuid();
            newWindow.Window = window;
            // The current z-index is saved so focus can restore it when another window takes
            // focus.
            newWindow.OriginalZIndex = (int) window.GetValue(Canvas.ZIndexProperty);
            // Each new window cascades one step beyond the current maximum: if the maximum is 2,
            // the new entry gets 3.
            newWindow.IndexInCascade = openedWindows.GetMaxIndexInCascade() + 1;
            newWindow.IsMinimized = false;

            openedWindows.Add(newWindow);

            // The count rises once per registration, even if the same window is registered twice.
            _windowsCount++;
        }
        public static void DeregisterWindow(WBWindow window)
        {
            // find the window in the registry so that I can get its guid
            WBWindowsRegistryEntry entry = openedWindows.Find(window);

            // An unregistered window leaves the registry and the count unchanged.
            if (entry != null)
            {
                openedWindows.Remove(entry);

                _windowsCount--;
            }
        }

        
        public static void SetFocusOnWindow(WBWindow window)
        {
            // ALERT: add this check following the felxibility of being able to 
            // have the parameters list window focused AND its parent too
            if (window.ChildWindow == null)
            {
                // remove focus on previously focused window
                if (focusedWindow != null)
                {
                    // Restores the previously focused window's saved z-index before the new window
                    // is raised.
                    focusedWindow.Window.SetValue(Canvas.ZIndexProperty, focusedWindow.OriginalZIndex);
                }

                // set focus on new one
                WBWindowsRegistryEntry entry = openedWindows.Find(window);

                if (entry != null)
                {
                    entry.Window.SetValue(Canvas.ZIndexProperty, WINDOW_FOCUSED_ZINDEX);
                }

                // Stored even when null, so after focusing an unregistered window the next call
                // has no previous window to restore.
                focusedWindow = entry;

                // Every registered window is first set Inactive, then only the target is set
                // Active; the target gets Active even when it is not registered.
                foreach (WBWindowsRegistryEntry tmpEntry in openedWindows.WindowRegistry)
                {
                    VisualStateManager.GoToState(tmpEntry.Window, "Inactive", true);
                }
                VisualStateManager.GoToState(window, "Active", true);
            }
            else
            {
                // start animation
                if (_animationBlinks == 0)
                {
                    BlinkWindow(window.ChildWindow);
                }
            }
        }

        public static void SetWindowAsMinimized(WBWindow window)
        {
            // find window in registry and mark it as minimized
            WBWindowsRegistryEntry entry = openedWindows.Find(window);
            // Only flags the entry; its z-index and visual state are not changed here.
            if (entry != null)
            {
                entry.IsMinimized = true;
            }
        }

        public static int WindowsCount
        {
            get { return _windowsCount; }
            // Writable from outside, so callers can change the count independently of
            // registrations.
            set { _windowsCount = value; }
        }

        public static bool IsParametersListWindowOpen
        {
            get { return _isParametersListWindowOpen; }
            set { _isParametersListWindowOpen = value; }
        }
        #region Private variables

        private static int _windowsCount = 0;
        private static int _animationBlinks = 0;

        private static bool _isParametersListWindowOpen = false;

        #endregion

        private static void ResetSlotIndexes()
        {
            // Clears every one of the 256 slots back to Guid.Empty.
            for (int i = 0; i < slotIndexes.Length; i++ )
            {
               slotIndexes[i] = Guid.Empty;   
            }
        }

        #region Animating Window Border

        private static void BlinkWindow(WBWindow window)
        {
            // Later animation steps read the window stored here, so a new blink retargets the
            // shared state.
            currentWindow = window;

            // Both storyboards are stopped before the colours are captured, so a blink in progress
            // does not leave half-animated colours as the saved originals.
            if (animateToOrangeStoryboard != null)
            {
                animateToOrangeStoryboard.Stop();
            }

            if (animateToOriginalStoryboard != null)
            {
                animateToOriginalStoryboard.Stop();
            }
            // Original window colours
            windowBodyOriginalBrush = new SolidColorBrush(((SolidColorBrush)currentWindow.WindowBody.Stroke).Color);
            titleBarOriginalGradientStop1 = Color.FromArgb(currentWindow.TitleBarStrokeGradientStop1.Color.A,
                                                           currentWindow.TitleBarStrokeGradientStop1.Color.R,
                                                           currentWindow.TitleBarStrokeGradientStop1.Color.G,
                                                           currentWindow.TitleBarStrokeGradientStop1.Color.B);
            titleBarOriginalGradientStop2 = Color.FromArgb(currentWindow.TitleBarStrokeGradientStop2.Color.A,
                                                           currentWindow.TitleBarStrokeGradientStop2.Color.R,
                                                           currentWindow.TitleBarStrokeGradientStop2.Color.G,
                                                           currentWindow.TitleBarStrokeGradientStop2.Color.B);
            AnimateToOrange();
        }

        private static void storyboard_Completed(object sender, EventArgs e)
        {
            // Each completed storyboard of this kind triggers the return to the original colours.
            AnimateToOriginal();
        }

        private static void animateToOriginalStoryboard_Completed(object sender, EventArgs e)
        {
            // blink 5 times
            if (_animationBlinks < 5)
            {
                _animationBlinks += 1;
                AnimateToOrange();
            }
            else
            {
                _animationBlinks = 0;
            }
        }
        #endregion


    }
}
