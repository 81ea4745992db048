/*
 * Builds the colour storyboards for a blinking window. Each storyboard animates three targets
 * together: the window body's stroke and the title bar's two gradient stops. They all use static
 * state from the class's other part. currentWindow is the target, and the saved original colours
 * must be set before AnimateToOriginal runs. Each storyboard is stored in its field and started;
 * its Completed handler continues the cycle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public static partial class WBWindowsManager
    {
        private static readonly Color WINDOW_BLINK_COLOR = Colors.Orange;
        /// <summary>
        /// Each half lasts 150 ms, so one orange-and-back blink takes 300 ms.
        /// </summary>
        private static readonly Duration WINDOW_BLINK_DURATION = new Duration(TimeSpan.FromMilliseconds(150));

        /// <summary>
        /// Turns the border and title bar of the blinking window orange; when done, animates back.
        /// </summary>
        private static void AnimateToOrange()
        {
            animateToOrangeStoryboard = CreateWindowColorStoryboard(WINDOW_BLINK_COLOR, WINDOW_BLINK_COLOR, WINDOW_BLINK_COLOR);
            animateToOrangeStoryboard.Completed += new EventHandler(storyboard_Completed);
            animateToOrangeStoryboard.Begin();
        }

        /// <summary>
        /// Gives the blinking window its saved colours back; when done, the next blink starts.
        /// </summary>
        private static void AnimateToOriginal()
        {
            animateToOriginalStoryboard = CreateWindowColorStoryboard(windowBodyOriginalBrush.Color, titleBarOriginalGradientStop1, titleBarOriginalGradientStop2);
            animateToOriginalStoryboard.Completed += new EventHandler(animateToOriginalStoryboard_Completed);
            animateToOriginalStoryboard.Begin();
        }

        private static Storyboard CreateWindowColorStoryboard(Color windowBody, Color titleBarStop1, Color titleBarStop2)
        {
            Storyboard storyboard = new Storyboard();
            // The path animates the Color of the stroke brush, so that stroke must be a
            // SolidColorBrush.
            AddColorAnimation(storyboard, currentWindow.WindowBody, "(Shape.Stroke).(SolidColorBrush.Color)", windowBody);
            AddColorAnimation(storyboard, currentWindow.TitleBarStrokeGradientStop1, "Color", titleBarStop1);
            AddColorAnimation(storyboard, currentWindow.TitleBarStrokeGradientStop2, "Color", titleBarStop2);
            return storyboard;
        }

        private static void AddColorAnimation(Storyboard storyboard, DependencyObject target, string property, Color to)
        {
            ColorAnimation animation = new ColorAnimation();
            // Only To is set, so each animation starts from the property's current colour.
            animation.To = to;
            animation.Duration = WINDOW_BLINK_DURATION;
            // Targets are set as objects rather than by name, so the storyboard needs no
            // namescope.
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            storyboard.Children.Add(animation);
        }
    }
}
