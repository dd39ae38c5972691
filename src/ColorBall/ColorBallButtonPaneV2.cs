/*
 * Builds a fixed panel of six WPF buttons on a Canvas, hooks each one to a click handler supplied
 * by the caller, and places them at absolute coordinates on every layout pass. The constructor
 * calls createButton before attaching handlers, because createButton is what fills the button
 * array.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ColorBall
{
    class ColorBallButtonPaneV2 : Canvas
    {
        /// <summary>
        /// The index is the button's role: 0 new, 1 quit, 2 fullScreen, 3 register, 4 purchase, 5
        /// help. The constructor and myLayout both depend on this order.
        /// </summary>
        Button[] button = new Button[6];
        string[] buttonStr = new string[6];

        public ColorBallButtonPaneV2(RoutedEventHandler onClockNew,
                                     RoutedEventHandler onClockQuit,
                                     RoutedEventHandler onClockFull,
                                     RoutedEventHandler onClockRegister,
                                     RoutedEventHandler onClockBuy,
                                     RoutedEventHandler onClockHelp)
        {
            // LayoutUpdated can fire many times, and each time myLayout rewrites the same fixed
            // sizes and positions.
            LayoutUpdated += new EventHandler(myLayout);

            createButton();

            button[0].Click += onClockNew;
            button[2].Click += onClockFull;
            button[1].Click += onClockQuit;
            button[3].Click += onClockRegister;
            button[4].Click += onClockBuy;
            button[5].Click += onClockHelp;
        }

        void myLayout(Object sender, EventArgs e)
        {
            if (button == null) return;

            double height = 23;
            double width = 50;

            button[0].Height = height;
            button[0].Width = width;
            button[1].Height = height;
            button[1].Width = width;
            button[2].Height = height;
            button[2].Width = width * 2 + 5;
            button[3].Height = height;
            button[3].Width = width * 2 + 5;
            button[4].Height = height;
            button[4].Width = width + 10;
            button[5].Height = height;
            button[5].Width = width - 10;

            double w = button[0].Width;
            double h = button[0].Height;

            // Rows are 23 high with 3 between them, so the row tops are 0, 26, 52 and 78. The 105
            // width of rows 1 and 2 matches row 0's 50 + 5 + 50.
            Canvas.SetLeft(button[0], 0);
            Canvas.SetTop(button[0], 0);
            Canvas.SetLeft(button[1], width + 5);
            Canvas.SetTop(button[1], 0);
            Canvas.SetLeft(button[2], 0);
            Canvas.SetTop(button[2], h + 3);
            Canvas.SetLeft(button[3], 0);
            Canvas.SetTop(button[3], h * 2 + 6);
            Canvas.SetLeft(button[4], 0);
            Canvas.SetTop(button[4], h * 3 + 9);
            // Help starts at x 65, which is 5 past the end of purchase (0 to 60), and ends at 105
            // like the rows above.
            Canvas.SetLeft(button[5], width + 5 + 10);
            Canvas.SetTop(button[5], h * 3 + 9);
        }

        private void createButton()
        {
            buttonStr[0] = "new";
            buttonStr[2] = "fullScreen";
            buttonStr[1] = "quit";
            buttonStr[3] = "register";
            buttonStr[4] = "purchase";
            buttonStr[5] = "help";

            for (int i = 0; i < button.Length; i++)
            {
                button[i] = new Button();
                button[i].Content = buttonStr[i];
                Children.Add(button[i]);
            }
        }
    }
}
