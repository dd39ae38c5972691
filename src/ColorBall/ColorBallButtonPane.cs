/*
 * Shows a control pane on an absolutely positioned WPF Canvas: twelve buttons in two rows of six,
 * with nine label and text-box pairs below them that show the values of a ColorBallRule and a file
 * name. The constructor stores the file and rule, builds every control through createButton and
 * then attaches the caller's click handlers by button index. myLayout runs on each LayoutUpdated
 * event and gives every control its fixed size and coordinates. setRule swaps in another rule and
 * rewrites the text boxes from it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace ColorBall
{
    class ColorBallButtonPane : Canvas
    {
        private string file;
        private ColorBallRule rule;
        private Button[] button;
        private string[] buttonStr;
        /// <summary>
        /// Number of buttons, which sizes both arrays in createButton. The handler wiring in the
        /// constructor and the positions in myLayout use indices 0 to 11 directly, so changing this
        /// count needs those places changed as well.
        /// </summary>
        int Length = 12;
        private TextBlock myTextBlockWidth = new TextBlock();
        /// <summary>
        /// The text boxes are public, so code outside this class can read or overwrite the values
        /// shown in them.
        /// </summary>
        public TextBox myTextBoxWidth = new TextBox();
        private TextBlock myTextBlockHeight = new TextBlock();
        public TextBox myTextBoxHeight = new TextBox();
        private TextBlock myTextBlockColor = new TextBlock();
        public TextBox myTextBoxColor = new TextBox();
        private TextBlock myTextBlockDel = new TextBlock();
        public TextBox myTextBoxDel = new TextBox();
        private TextBlock myTextBlockEveryCreate = new TextBlock();
        public TextBox myTextBoxEveryCreate = new TextBox();
        private TextBlock myTextBlockInitCreate = new TextBlock();
        public TextBox myTextBoxInitCreate = new TextBox();
        private TextBlock myTextBlockGradeFile = new TextBlock();
        public TextBox myTextBoxGradeFile = new TextBox();
        private TextBlock myTextBlockType1 = new TextBlock();
        public TextBox myTextBoxType1 = new TextBox();
        private TextBlock myTextBlockType2 = new TextBlock();
        public TextBox myTextBoxType2 = new TextBox();
        /// <summary>
        /// 彩球按钮栏
        /// </summary>
        /// <param name="file">记录文件</param>
        /// <param name="rule">规则</param>
        /// <param name="onClockNew">新建事件</param>
        /// <param name="onClockOpen">打开事件</param>
        /// <param name="onClockSave">保存事件</param>
        /// <param name="onClockQuit">退出事件</param>
        /// <param name="onClockFull">全屏事件</param>
        /// <param name="onClockUpGrade">打上传标记事件</param>
        /// <param name="onClockPrevToBegin">打到记录最开事件</param>
        /// <param name="onClockPrev5">打到向前五步事件</param>
        /// <param name="onClockPrev">打到向前一步事件</param>
        /// <param name="onClockNext">打到向后一步事件</param>
        /// <param name="onClockNext5">打到向后五步事件</param>
        /// <param name="onClockNextToEnd">打到记录最后事件</param>
        public ColorBallButtonPane(string file, ColorBallRule rule,
            RoutedEventHandler onClockNew, RoutedEventHandler onClockOpen, RoutedEventHandler onClockSave, RoutedEventHandler onClockQuit, RoutedEventHandler onClockFull, RoutedEventHandler onClockUpGrade,
            RoutedEventHandler onClockPrevToBegin, RoutedEventHandler onClockPrev5, RoutedEventHandler onClockPrev, RoutedEventHandler onClockNext, RoutedEventHandler onClockNext5, RoutedEventHandler onClockNextToEnd)
        {
            // Both file and rule must be stored before createButton runs, because it copies them
            // into the text boxes. A null rule would throw there when rule.Width is read.
            this.file = file;
            // The handler is attached before any button exists, and myLayout returns early while
            // the button array is still null.
            this.LayoutUpdated+= new EventHandler(myLayout);
            this.rule = rule;
            createButton();//创建按钮
            // Handler index i matches buttonStr[i] in createButton: 0 to 5 form the top row (new,
            // open, save, quit, full screen, upload) and 6 to 11 form the record navigation row.
            button[0].Click += onClockNew;
            button[1].Click += onClockOpen;
            button[2].Click += onClockSave;
            button[3].Click += onClockQuit;
            button[4].Click += onClockFull;

            button[5].Click += onClockUpGrade;
            button[6].Click += onClockPrevToBegin;
            button[7].Click += onClockPrev5;
            button[8].Click += onClockPrev;
            button[9].Click += onClockNext;
            button[10].Click += onClockNext5;
            button[11].Click += onClockNextToEnd;
        }

        /// <summary>
        /// Replaces the stored rule and refreshes the nine text boxes the same way createButton
        /// fills them. Concatenating with "" turns each numeric value into its text.
        /// </summary>
        internal void setRule(ColorBallRule rule)
        {
            this.rule = rule;
            myTextBoxWidth.Text = "" + rule.Width;
            myTextBoxHeight.Text = "" + rule.Height;

            myTextBoxColor.Text = "" + rule.Colors;
            myTextBoxDel.Text = "" + rule.Del;
            myTextBoxEveryCreate.Text = "" + rule.EveryCreate;
            myTextBoxInitCreate.Text = "" + rule.Init;
            // The file name comes from the field set in the constructor, not from the rule, so it
            // is written back unchanged.
            myTextBoxGradeFile.Text = file;
            myTextBoxType1.Text = "" + rule.Type;

            myTextBoxType2.Text = "" + rule.Paramter;
            // Asks WPF to redraw the pane so the new text appears.
            this.InvalidateVisual();
        }

        /// <summary>
        /// Runs on every LayoutUpdated event and puts every control at fixed pixel positions. Each
        /// run sets the same values again, so nothing builds up over repeated calls.
        /// </summary>
        private void myLayout(object sender, EventArgs e)
        {
            if (button == null) return;
            //按钮大小
            double bheight = 24;
            double bwidth = 50;
            for (int i = 0; i < Length;i++ )
            {
                button[i].Height = bheight;
                button[i].Width = bwidth;
            }
            // The sizes are read back from button 0, so t_width is 50 and t_height is 24.
            double t_width = button[0].Width;
            double t_height = button[0].Height;

            //按钮位置
            Canvas.SetLeft(button[0], 0); Canvas.SetTop(button[0], 0);
            // Each button in a row sits one width plus a 5-pixel gap after the previous one, so
            // with a width of 50 the left edges are 0, 55, 110, 165, 220 and 275.
            Canvas.SetLeft(button[1], t_width+5); Canvas.SetTop(button[1], 0);
            Canvas.SetLeft(button[2], t_width*2+10); Canvas.SetTop(button[2], 0);
            Canvas.SetLeft(button[3], t_width * 3 + 15); Canvas.SetTop(button[3], 0);
            Canvas.SetLeft(button[4], t_width * 4 + 20); Canvas.SetTop(button[4], 0);

            Canvas.SetLeft(button[5], t_width * 5 + 25); Canvas.SetTop(button[5], 0);

            // The second row starts at t_height + 5 = 29 and uses the same left edges as the first
            // row.
            Canvas.SetLeft(button[6], 0); Canvas.SetTop(button[6], t_height+5);
            Canvas.SetLeft(button[7], t_width + 5); Canvas.SetTop(button[7], t_height+5);
            Canvas.SetLeft(button[8], t_width * 2 + 10); Canvas.SetTop(button[8], t_height+5);
            Canvas.SetLeft(button[9], t_width * 3 + 15); Canvas.SetTop(button[9], t_height+5);
            Canvas.SetLeft(button[10], t_width * 4 + 20); Canvas.SetTop(button[10], t_height+5);
            Canvas.SetLeft(button[11], t_width * 5 + 25); Canvas.SetTop(button[11], t_height+5);

            // The first label row starts 5 pixels below the second button row: 24*2+10 = 58. Row k
            // then sits at 58 + 29*k, so the ninth row (k = 8) is at 290.
            double t_height2=t_height*2+10;
            myTextBlockWidth.Height=bheight;
            Canvas.SetLeft(myTextBlockWidth, 0); Canvas.SetTop(myTextBlockWidth, t_height2);
            myTextBlockHeight.Height=bheight;
            Canvas.SetLeft(myTextBlockHeight, 0); Canvas.SetTop(myTextBlockHeight, t_height2+t_height+5);
            myTextBlockColor.Height=bheight;
            Canvas.SetLeft(myTextBlockColor, 0); Canvas.SetTop(myTextBlockColor, t_height2+(t_height+5)*2);
            myTextBlockDel.Height=bheight;
            Canvas.SetLeft(myTextBlockDel, 0); Canvas.SetTop(myTextBlockDel, t_height2+(t_height+5)*3);
            myTextBlockEveryCreate.Height=bheight;
            Canvas.SetLeft(myTextBlockEveryCreate, 0); Canvas.SetTop(myTextBlockEveryCreate, t_height2+(t_height+5)*4);
            myTextBlockInitCreate.Height=bheight;
            Canvas.SetLeft(myTextBlockInitCreate, 0); Canvas.SetTop(myTextBlockInitCreate, t_height2+(t_height+5)*5);
            myTextBlockGradeFile.Height=bheight;
            Canvas.SetLeft(myTextBlockGradeFile, 0); Canvas.SetTop(myTextBlockGradeFile, t_height2+(t_height+5)*6);
            myTextBlockType1.Height=bheight;
            Canvas.SetLeft(myTextBlockType1, 0); Canvas.SetTop(myTextBlockType1, t_height2+(t_height+5)*7);
            myTextBlockType2.Height=bheight;
            Canvas.SetLeft(myTextBlockType2, 0); Canvas.SetTop(myTextBlockType2, t_height2+(t_height+5)*8);

            // The text boxes share the row tops of their labels and start at x = 50, to the right
            // of the label column.
            myTextBoxWidth.Height=bheight;
            Canvas.SetLeft(myTextBoxWidth, 50); Canvas.SetTop(myTextBoxWidth, t_height2);
            myTextBoxHeight.Height=bheight;
            Canvas.SetLeft(myTextBoxHeight, 50); Canvas.SetTop(myTextBoxHeight, t_height2+(t_height+5)*1);
            myTextBoxColor.Height=bheight;
            Canvas.SetLeft(myTextBoxColor, 50); Canvas.SetTop(myTextBoxColor, t_height2+(t_height+5)*2);
            myTextBoxDel.Height=bheight;
            Canvas.SetLeft(myTextBoxDel, 50); Canvas.SetTop(myTextBoxDel, t_height2+(t_height+5)*3);
            myTextBoxEveryCreate.Height=bheight;
            Canvas.SetLeft(myTextBoxEveryCreate, 50); Canvas.SetTop(myTextBoxEveryCreate, t_height2+(t_height+5)*4);
            myTextBoxInitCreate.Height=bheight;
            Canvas.SetLeft(myTextBoxInitCreate, 50); Canvas.SetTop(myTextBoxInitCreate, t_height2+(t_height+5)*5);
            myTextBoxGradeFile.Height=bheight;
            Canvas.SetLeft(myTextBoxGradeFile, 50); Canvas.SetTop(myTextBoxGradeFile, t_height2+(t_height+5)*6);
            myTextBoxType1.Height=bheight;
            Canvas.SetLeft(myTextBoxType1, 50); Canvas.SetTop(myTextBoxType1, t_height2+(t_height+5)*7);
            myTextBoxType2.Height=bheight;
            Canvas.SetLeft(myTextBoxType2, 50); Canvas.SetTop(myTextBoxType2, t_height2+(t_height+5)*8);
        }

        /// <summary>
        /// 创建按钮区
        /// </summary>
        private void createButton()
        {
            //按钮文本
            button = new Button[Length];
            // buttonStr[i] becomes the caption of button[i]. Entries 6 to 11 are arrow symbols for
            // moving through the record.
            buttonStr = new string[Length];
            buttonStr[0]="新建";
            buttonStr[1]="打开";
            buttonStr[2]="保存";
            buttonStr[3] = "退出";
            buttonStr[4] = "全屏";
            buttonStr[5] = "上传";
            buttonStr[6] = "|<";
            buttonStr[7] = "<<";
            buttonStr[8] = "<-";
            buttonStr[9] = "->";
            buttonStr[10] = ">>";
            buttonStr[11] = ">|";
            for (int i = 0; i < Length; i++)
            {
                // Each button is created, given its caption and added to the canvas in index
                // order.
                button[i] = new Button();
                button[i].Content = buttonStr[i];
                Children.Add(button[i]);
            }
            // Fixed label captions, matching the text box on the same row in myLayout.
            myTextBlockWidth.Text = "宽";
            myTextBlockHeight.Text = "高";
            myTextBlockColor.Text = "颜色";
            myTextBlockDel.Text = "消掉";
            myTextBlockEveryCreate.Text = "每次";
            myTextBlockInitCreate.Text = "初始";
            myTextBlockGradeFile.Text = "记录文件";
            myTextBlockType1.Text = "类型";
            myTextBlockType2.Text = "参数";
            // Fills the text boxes from the rule and file stored by the constructor, in the same
            // order setRule uses.
            myTextBoxWidth.Text = "" + rule.Width;
            myTextBoxHeight.Text = "" + rule.Height;

            myTextBoxColor.Text = "" + rule.Colors;
            myTextBoxDel.Text = "" + rule.Del;
            myTextBoxEveryCreate.Text = "" + rule.EveryCreate;
            myTextBoxInitCreate.Text = "" + rule.Init;
            myTextBoxGradeFile.Text = file;
            myTextBoxType1.Text = "" + rule.Type;

            myTextBoxType2.Text = "" + rule.Paramter;
            // createButton is called only from the constructor, so each label and box is added to
            // Children once.
            this.Children.Add(myTextBlockWidth);
            this.Children.Add(myTextBoxWidth);
            this.Children.Add(myTextBlockHeight);
            this.Children.Add(myTextBoxHeight);

            this.Children.Add(myTextBlockColor);
            this.Children.Add(myTextBoxColor);
            this.Children.Add(myTextBlockDel);
            this.Children.Add(myTextBoxDel);
            this.Children.Add(myTextBlockEveryCreate);
            this.Children.Add(myTextBoxEveryCreate);
            this.Children.Add(myTextBlockInitCreate);
            this.Children.Add(myTextBoxInitCreate);
            this.Children.Add(myTextBlockGradeFile);
            this.Children.Add(myTextBoxGradeFile);
            this.Children.Add(myTextBlockType1);
            this.Children.Add(myTextBoxType1);
            this.Children.Add(myTextBlockType2);
            this.Children.Add(myTextBoxType2);
        }

    }
}
