/*
 * Draws a Go board as a WPF canvas and turns mouse positions into board points. Drawing and
 * hit-testing both start with ComputeParamters, which derives the line spacing and the first
 * line's offset from the current RenderSize. Both then map between board and screen through ToView
 * and FromView, which undo each other for every GuiAngle. OnRender paints in layers, each over the
 * last: background, grid and star points, coordinates, stones and territory squares, faded
 * captured stones, the last-move dot, marks, and finally the large count. Setters of the stone
 * lists and the count call InvalidateVisual, while BeKilledStones and the plain switches wait for
 * a redraw started elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Weiqi.Board
{
    /// <summary>
    /// The Go board control: draws the lines and star points, the stones with their numbers, marks
    /// and territory flags, and the coordinates in OnRender, and reports the point under a click
    /// (PositionReport) or under the moving mouse (MovePositionReport). The rules live in the
    /// derived classes.
    /// </summary>
    public class BoardGui : Canvas
    {
        /// <summary>
        /// Margin on each side, in device-independent pixels, subtracted from the render size
        /// before it is divided into steps.
        /// </summary>
        private const double space = 5.0;
        /// <summary>
        /// Indexed by BoardGuiType, with out-of-range values falling back to index 0; index 0 is
        /// also the disc drawn behind letter marks in DrawFlag.
        /// </summary>
        private static readonly Brush[] BOARD_BACKGROUNDS =
        {
            new SolidColorBrush(Color.FromRgb(0xDC, 0xB3, 0x5C)),
            new SolidColorBrush(Color.FromRgb(0xF0, 0xD9, 0xA0)),
            new SolidColorBrush(Color.FromRgb(0x9C, 0xC4, 0x8E))
        };

        /// <summary>
        /// The playing board: it decides which clicks count, where star points are and which lines
        /// get coordinates, while viewDefine decides the visible window and its size.
        /// </summary>
        private BoardDefine define;
        private BoardDefine viewDefine;
        /// <summary>
        /// Null is never stored in these lists, because the setters replace null with an empty list
        /// and OnRender can iterate them without checks.
        /// </summary>
        private LinkedList<Stone> stones = new LinkedList<Stone>();
        private LinkedList<Stone> flagStones = new LinkedList<Stone>();
        private LinkedList<Stone> beKilledStones = new LinkedList<Stone>();
        /// <summary>
        /// A value of 0 or less draws nothing; setting Stones resets it to 0.
        /// </summary>
        private int targetNumber = 0;

        // geometry of the last render: the first line and the distance between lines
        private double bx = 0.0;
        private double by = 0.0;
        /// <summary>
        /// Starts at -1 and is recomputed on every render and mouse event, so a value under 4 means
        /// the control is too small to draw or hit-test.
        /// </summary>
        private double step = -1.0;

        /// <summary>
        /// Raised on a left click, and only with a point that exists on define; nothing is raised
        /// for clicks between the board edge and the control edge.
        /// </summary>
        public BoardPositionReport PositionReport;
        public BoardPositionReport MovePositionReport;

        /// <summary>
        /// Both the played and the shown board default to BoardDefine.NORMAL, so the whole board is
        /// visible.
        /// </summary>
        public BoardGui()
            : this(BoardDefine.NORMAL, BoardDefine.NORMAL)
        {
        }

        public BoardGui(BoardDefine define, BoardDefine viewDefine)
        {
            // Must run before anything renders, because ComputeParamters and the geometry helpers
            // read viewDefine.
            SetParamters(define, viewDefine);
            GuiAngle = BoardGuiAngle.Angle0;
            GuiStyle = BoardGuiStyle.NormalMode1;
            DrawCoordinate = true;
            DrawLastIdentify = true;
            this.MouseLeftButtonDown += MouseLeftButtonProcess;
            this.MouseMove += MouseMoveProcess;
        }

        /// <summary>
        /// Replaces both definitions but keeps the stones, so stones outside the new view stay in
        /// the lists and are just skipped by IsShown.
        /// </summary>
        public void SetParamters(BoardDefine define, BoardDefine viewDefine)
        {
            this.define = define;
            this.viewDefine = viewDefine;
            InvalidateVisual();
        }

        public BoardDefine MyBoardDefine { get { return define; } }
        public BoardDefine MyBoardViewDefine { get { return viewDefine; } }

        /// <summary>
        /// A square board of the given size, with the star points that size has.
        /// </summary>
        public void SetBoardSize(sbyte size)
        {
            // Passing the same object as board and view makes the whole board visible.
            BoardDefine d = new BoardDefine(0, 0, size, size, new XingDefine(size, size));
            SetParamters(d, d);
        }

        public BoardGuiAngle GuiAngle { get; set; }
        public BoardGuiStyle GuiStyle { get; set; }
        public int RangZiCount { get; set; }

        /// <summary>
        /// The stones shown; setting them redraws the board and ends the shown byo-yomi count.
        /// </summary>
        public LinkedList<Stone> Stones
        {
            get { return stones; }
            set
            {
                // A null list becomes empty, and the byo-yomi count is cleared because a new
                // position has been shown.
                stones = value ?? new LinkedList<Stone>();
                targetNumber = 0;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// The marks of a game record: letters, symbols and territory flags on points.
        /// </summary>
        public LinkedList<Stone> FlagStones
        {
            get { return flagStones; }
            set
            {
                flagStones = value ?? new LinkedList<Stone>();
                InvalidateVisual();
            }
        }

        public BoardPosition LastPosition { get; set; }

        public LinkedList<Stone> BeKilledStones
        {
            get { return beKilledStones; }
            // Unlike the other list setters, this one does not redraw; the stones appear or vanish
            // on the next render, and only while IsDisplayBeKilledStones is true.
            set { beKilledStones = value ?? new LinkedList<Stone>(); }
        }

        /// <summary>
        /// How many of the latest moves show their number when DrawNumber is on.
        /// </summary>
        public int LastDisplayNumber { get; set; }
        public sbyte BoardGuiType { get; set; }
        public bool DrawCoordinate { get; set; }
        public bool DrawNumber { get; set; }
        public bool DrawLastIdentify { get; set; }
        public bool IsDisplayBeKilledStones { get; set; }

        /// <summary>
        /// The byo-yomi count drawn large over the board until the next move.
        /// </summary>
        public int TargetNumber
        {
            get { return targetNumber; }
            set
            {
                targetNumber = value;
                InvalidateVisual();
            }
        }

        public virtual StoneColor NextStepColor()
        {
            // The base board always reports black as next.
            return StoneColor.Black;
        }

        /// <summary>
        /// The base accepts every stone: it appends it, moves the last-move marker to it and
        /// redraws.
        /// </summary>
        public virtual bool SetStone(Stone s)
        {
            stones.AddLast(s);
            LastPosition = s.Position;
            InvalidateVisual();
            return true;
        }

        #region geometry

        private int ViewX { get { return viewDefine.XLength; } }
        private int ViewY { get { return viewDefine.YLength; } }

        /// <summary>
        /// Where a board point stands in the view, after the turn or mirror of GuiAngle.
        /// </summary>
        private void ToView(int x, int y, out int vx, out int vy)
        {
            // Coordinates are first made relative to the view's corner, so mx and my are the last
            // local index on each axis.
            int lx = x - viewDefine.XStart, ly = y - viewDefine.YStart;
            int mx = ViewX - 1, my = ViewY - 1;
            switch (GuiAngle)
            {
                // Turns the board a quarter clockwise on screen: on a 19-line view (mx = my = 18),
                // point (0,0) moves to view (18,0), the top-right corner.
                case BoardGuiAngle.Angle90: vx = my - ly; vy = lx; break;
                case BoardGuiAngle.Angle180: vx = mx - lx; vy = my - ly; break;
                case BoardGuiAngle.Angle270: vx = ly; vy = mx - lx; break;
                case BoardGuiAngle.LeftRight: vx = mx - lx; vy = ly; break;
                case BoardGuiAngle.UpDown: vx = lx; vy = my - ly; break;
                default: vx = lx; vy = ly; break;
            }
        }

        /// <summary>
        /// The exact inverse of ToView for each angle: for Angle90, view (18,0) gives lx = 0 and ly
        /// = 18 - 18 = 0, back to (0,0).
        /// </summary>
        private void FromView(int vx, int vy, out int x, out int y)
        {
            int mx = ViewX - 1, my = ViewY - 1;
            int lx, ly;
            switch (GuiAngle)
            {
                case BoardGuiAngle.Angle90: lx = vy; ly = my - vx; break;
                case BoardGuiAngle.Angle180: lx = mx - vx; ly = my - vy; break;
                case BoardGuiAngle.Angle270: lx = mx - vy; ly = vx; break;
                case BoardGuiAngle.LeftRight: lx = mx - vx; ly = vy; break;
                case BoardGuiAngle.UpDown: lx = vx; ly = my - vy; break;
                default: lx = vx; ly = vy; break;
            }
            x = lx + viewDefine.XStart;
            y = ly + viewDefine.YStart;
        }

        private Point Center(BoardPosition p)
        {
            int vx, vy;
            ToView(p.X, p.Y, out vx, out vy);
            // Valid only after ComputeParamters has set bx, by and step for the current size.
            return new Point(bx + vx * step, by + vy * step);
        }

        private bool IsShown(BoardPosition p)
        {
            // Null-safe, so an unset LastPosition or an edge neighbour outside the view is simply
            // not drawn.
            return p != null && viewDefine.exists(p);
        }

        /// <summary>
        /// One step of margin around the lines leaves room for the coordinates.
        /// </summary>
        private void ComputeParamters()
        {
            Size size = this.RenderSize;
            // One more cell than the longer side leaves half a step of margin at each edge for the
            // coordinates. With a 410×410 control and a 19-line view, cells = 20, step = 400 / 20
            // = 20 and bx = (410 - 20 × 18) / 2 = 25.
            int cells = Math.Max(ViewX, ViewY) + 1;
            step = Math.Min(size.Width - space * 2, size.Height - space * 2) / cells;
            // The grid is centred on each axis separately, so a rectangular view sits in the
            // middle of a square control.
            bx = (size.Width - step * (ViewX - 1)) / 2.0;
            by = (size.Height - step * (ViewY - 1)) / 2.0;
        }

        private BoardPosition GetPosition(MouseEventArgs e)
        {
            // Recomputed here rather than reused from the last render, so a click after a resize
            // maps with the current size.
            ComputeParamters();
            if (step < 4) return null;
            Point pt = e.GetPosition(this);
            // Rounding picks the nearest intersection, so a click up to half a step from a point
            // still hits it.
            int vx = (int)Math.Round((pt.X - bx) / step);
            int vy = (int)Math.Round((pt.Y - by) / step);
            if (vx < 0 || vy < 0 || vx >= ViewX || vy >= ViewY) return null;
            int x, y;
            FromView(vx, vy, out x, out y);
            BoardPosition p = new BoardPosition(x, y);
            // A point can lie inside the view yet outside the playing board; such points report
            // nothing.
            return define.exists(p) ? p : null;
        }

        private void MouseLeftButtonProcess(object sender, MouseButtonEventArgs e)
        {
            BoardPosition p = GetPosition(e);
            if (p != null && PositionReport != null) PositionReport(p);
        }

        private void MouseMoveProcess(object sender, MouseEventArgs e)
        {
            BoardPosition p = GetPosition(e);
            if (p != null && MovePositionReport != null) MovePositionReport(p);
        }

        #endregion

        #region drawing

        protected override void OnRender(DrawingContext dc)
        {
            ComputeParamters();
            if (step < 4) return;
            // Out-of-range or negative styles fall back to the first background.
            int type = BoardGuiType >= 0 && BoardGuiType < BOARD_BACKGROUNDS.Length ? BoardGuiType : 0;
            dc.DrawRectangle(BOARD_BACKGROUNDS[type], null, new Rect(new Point(0, 0), this.RenderSize));
            DrawLines(dc);
            if (DrawCoordinate) DrawCoordinates(dc);

            // The highest move number on the board, so DrawStone can number only the latest
            // LastDisplayNumber moves.
            int lastNumber = 0;
            foreach (Stone s in stones)
                lastNumber = Math.Max(lastNumber, s.Number);
            foreach (Stone s in stones)
            {
                if (!IsShown(s.Position)) continue;
                // Coloured stones and territory flags share the list; an empty point with any
                // other flag draws nothing here.
                if (Stone.IsColorStone(s.Color))
                    DrawStone(dc, s, lastNumber);
                else if (Stone.IsInfectionFlag(s.Flag))
                    DrawArea(dc, s);
            }
            if (IsDisplayBeKilledStones)
            {
                foreach (Stone s in beKilledStones)
                    if (IsShown(s.Position)) DrawStoneBody(dc, Center(s.Position), s.Color, 0.35);
            }
            if (DrawLastIdentify && IsShown(LastPosition))
            {
                dc.DrawEllipse(Brushes.Red, null, Center(LastPosition), step / 8, step / 8);
            }
            foreach (Stone s in flagStones)
            {
                if (IsShown(s.Position)) DrawFlag(dc, s);
            }
            if (targetNumber > 0)
            {
                // A text height of six steps, in translucent red so the position stays readable
                // beneath it.
                FormattedText t = Text(targetNumber.ToString(), step * 6, new SolidColorBrush(Color.FromArgb(0x60, 0xC0, 0, 0)));
                dc.DrawText(t, new Point((RenderSize.Width - t.Width) / 2, (RenderSize.Height - t.Height) / 2));
            }
        }

        private void DrawLines(DrawingContext dc)
        {
            Pen pen = new Pen(Brushes.Black, 1.0);
            for (int i = 0; i < ViewX; i++)
                dc.DrawLine(pen, new Point(bx + i * step, by), new Point(bx + i * step, by + (ViewY - 1) * step));
            // Star points come from define but are drawn only where the view shows them, so a
            // partial view keeps the stars in its window.
            for (int j = 0; j < ViewY; j++)
                dc.DrawLine(pen, new Point(bx, by + j * step), new Point(bx + (ViewX - 1) * step, by + j * step));
            XingDefine xing = define.Xing;
            for (int i = 0; xing != null && i < xing.Length; i++)
            {
                if (IsShown(xing[i]))
                    dc.DrawEllipse(Brushes.Black, null, Center(xing[i]), step / 9, step / 9);
            }
        }

        /// <summary>
        /// Columns are lettered without I, rows numbered from the bottom, as Go boards are.
        /// </summary>
        private void DrawCoordinates(DrawingContext dc)
        {
            // Has 25 letters; a column past the 25th is labelled with its raw x number instead.
            const string letters = "ABCDEFGHJKLMNOPQRSTUVWXYZ";
            for (int x = define.XStart; x < define.XStart + define.XLength; x++)
            {
                string label = (x - define.XStart) < letters.Length ? letters[x - define.XStart].ToString() : x.ToString();
                DrawLabel(dc, new BoardPosition(x, define.YStart), label, 0, -1);
                DrawLabel(dc, new BoardPosition(x, define.YStart + define.YLength - 1), label, 0, 1);
            }
            for (int y = define.YStart; y < define.YStart + define.YLength; y++)
            {
                // Rows count up from the bottom: with YStart 0 and YLength 19, row y = 0 is
                // labelled 19 and y = 18 is labelled 1.
                string label = (define.YStart + define.YLength - y).ToString();
                DrawLabel(dc, new BoardPosition(define.XStart, y), label, -1, 0);
                DrawLabel(dc, new BoardPosition(define.XStart + define.XLength - 1, y), label, 1, 0);
            }
        }

        /// <summary>
        /// A label one step outside the edge point p, in the direction (dx, dy) of the board.
        /// </summary>
        private void DrawLabel(DrawingContext dc, BoardPosition p, string label, int dx, int dy)
        {
            if (!IsShown(p)) return;
            Point edge = Center(p);
            // The neighbour one line inward gives the outward direction on screen, so labels stay
            // outside the grid whichever way GuiAngle turns the board.
            Point inner = Center(new BoardPosition(p.X - dx, p.Y - dy));
            // On a one-line board there is no inward neighbour, and the label is drawn on the
            // point itself.
            if (!IsShown(new BoardPosition(p.X - dx, p.Y - dy))) inner = edge;
            // Places the label 0.8 step beyond the edge line, inside the margin ComputeParamters
            // leaves.
            Point at = new Point(edge.X + (edge.X - inner.X) * 0.8, edge.Y + (edge.Y - inner.Y) * 0.8);
            FormattedText t = Text(label, step * 0.4, Brushes.Black);
            dc.DrawText(t, new Point(at.X - t.Width / 2, at.Y - t.Height / 2));
        }

        private void DrawStoneBody(DrawingContext dc, Point c, StoneColor color, double opacity)
        {
            Brush fill;
            if (GuiStyle == BoardGuiStyle.TwoColorMode)
            {
                fill = color == StoneColor.Black ? Brushes.Black : Brushes.White;
            }
            else
            {
                // Gradient origin up and left of centre, giving a highlight on the upper left of
                // both colours.
                RadialGradientBrush g = new RadialGradientBrush() { GradientOrigin = new Point(0.35, 0.3) };
                g.GradientStops.Add(new GradientStop(color == StoneColor.Black ? Color.FromRgb(0x70, 0x70, 0x70) : Colors.White, 0.0));
                g.GradientStops.Add(new GradientStop(color == StoneColor.Black ? Colors.Black : Color.FromRgb(0xC8, 0xC8, 0xC8), 1.0));
                fill = g;
            }
            // Every PushOpacity must be matched by Pop, or the lowered opacity would carry over to
            // everything drawn afterwards.
            dc.PushOpacity(opacity);
            // A radius of 0.47 step leaves a small gap between neighbouring stones.
            dc.DrawEllipse(fill, new Pen(Brushes.Black, 0.6), c, step * 0.47, step * 0.47);
            dc.Pop();
        }

        /// <summary>
        /// Dead stones are drawn faded with a cross; the latest LastDisplayNumber moves show their
        /// number when DrawNumber is on.
        /// </summary>
        private void DrawStone(DrawingContext dc, Stone s, int lastNumber)
        {
            Point c = Center(s.Position);
            bool dead = s.Flag == StoneFlag.Dead;
            DrawStoneBody(dc, c, s.Color, dead ? 0.45 : 1.0);
            Brush ink = s.Color == StoneColor.Black ? Brushes.White : Brushes.Black;
            if (dead)
            {
                Pen pen = new Pen(Brushes.Red, 1.5);
                double d = step * 0.2;
                dc.DrawLine(pen, new Point(c.X - d, c.Y - d), new Point(c.X + d, c.Y + d));
                dc.DrawLine(pen, new Point(c.X - d, c.Y + d), new Point(c.X + d, c.Y - d));
            }
            else if (DrawNumber && s.Number > 0 && s.Number > lastNumber - LastDisplayNumber)
            {
                FormattedText t = Text(s.Number.ToString(), step * 0.42, ink);
                dc.DrawText(t, new Point(c.X - t.Width / 2, c.Y - t.Height / 2));
            }
        }

        /// <summary>
        /// Territory flags: a square of the owner's colour, smaller the less sure the owner is.
        /// </summary>
        private void DrawArea(DrawingContext dc, Stone s)
        {
            // The offset from BLACK_EMPTY decides the colour and size: offset 0 is black and
            // offset 1 white, both with half 0.25 step, while offsets 2 and 3 shrink to 0.21 step.
            int level = (sbyte)s.Flag - (sbyte)StoneFlag.BLACK_EMPTY;
            Brush brush = level % 2 == 0 ? Brushes.Black : Brushes.White;
            double half = step * (0.25 - 0.04 * (level / 2));
            Point c = Center(s.Position);
            dc.DrawRectangle(brush, new Pen(Brushes.Gray, 0.5), new Rect(c.X - half, c.Y - half, half * 2, half * 2));
        }

        private void DrawFlag(DrawingContext dc, Stone s)
        {
            Point c = Center(s.Position);
            Brush ink = Brushes.Red;
            Pen pen = new Pen(ink, 1.5);
            double r = step * 0.3;
            sbyte f = (sbyte)s.Flag;
            string text = null;
            // Letter marks are worked out by offset from FLAG_A or FLAG_a, so their enum values
            // must run in alphabetical order.
            if (f >= (sbyte)StoneFlag.FLAG_A && f <= (sbyte)StoneFlag.FLAG_Z)
                text = ((char)('A' + f - (sbyte)StoneFlag.FLAG_A)).ToString();
            else if (f >= (sbyte)StoneFlag.FLAG_a && f <= (sbyte)StoneFlag.FLAG_z)
                text = ((char)('a' + f - (sbyte)StoneFlag.FLAG_a)).ToString();
            else if (Stone.IsInfectionFlag(s.Flag))
            {
                DrawArea(dc, s);
                return;
            }
            switch (s.Flag)
            {
                case StoneFlag.FLAG_SP1:
                    dc.DrawEllipse(null, pen, c, r, r);
                    dc.DrawLine(pen, new Point(c.X - r, c.Y), new Point(c.X + r, c.Y));
                    dc.DrawLine(pen, new Point(c.X, c.Y - r), new Point(c.X, c.Y + r));
                    return;
                case StoneFlag.FLAG_SP2:
                case StoneFlag.FLAG_TR:
                    StreamGeometry tri = new StreamGeometry();
                    using (StreamGeometryContext g = tri.Open())
                    {
                        g.BeginFigure(new Point(c.X, c.Y - r), false, true);
                        g.LineTo(new Point(c.X - r, c.Y + r * 0.7), true, false);
                        g.LineTo(new Point(c.X + r, c.Y + r * 0.7), true, false);
                    }
                    dc.DrawGeometry(null, pen, tri);
                    return;
                case StoneFlag.FLAG_SP3:
                    dc.DrawLine(pen, new Point(c.X - r, c.Y - r), new Point(c.X + r, c.Y + r));
                    dc.DrawLine(pen, new Point(c.X - r, c.Y + r), new Point(c.X + r, c.Y - r));
                    return;
                case StoneFlag.FLAG_SP4:
                    dc.DrawEllipse(null, pen, c, r, r);
                    dc.DrawEllipse(ink, null, c, r / 3, r / 3);
                    return;
                case StoneFlag.FLAG_SP5:
                    text = "☆";
                    // Falls through to the text drawing below rather than returning as the shapes
                    // do.
                    break;
                case StoneFlag.FLAG_CR:
                    dc.DrawEllipse(null, pen, c, r, r);
                    return;
                case StoneFlag.FLAG_SQ:
                    dc.DrawRectangle(null, pen, new Rect(c.X - r, c.Y - r, r * 2, r * 2));
                    return;
            }
            // Flags that are neither letters nor known shapes draw nothing.
            if (text == null) return;
            // A disc of the board colour hides the lines and any stone behind the letter.
            dc.DrawEllipse(BOARD_BACKGROUNDS[0], null, c, r, r);
            FormattedText t = Text(text, step * 0.5, ink);
            dc.DrawText(t, new Point(c.X - t.Width / 2, c.Y - t.Height / 2));
        }

        private FormattedText Text(string text, double size, Brush brush)
        {
            // Keeping the size at least 1 avoids giving FormattedText a zero or negative em size.
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), Math.Max(size, 1), brush);
        }

        #endregion
    }
}
