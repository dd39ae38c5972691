/*
 * Draws a colour-ball board on a WPF Canvas for three rule types (Goe, Yuan and Dao) and turns
 * mouse clicks into board positions. Each render works out cell size and origin from RenderSize
 * and draws the board. It then draws balls according to myRenderData.status, a state machine that
 * the render pass and the animation Completed handlers move from move, to create, to delete, to
 * static. For Yuan and Dao each ball is also drawn at copies shifted by one board width or height
 * into the surrounding bands, and clicks in those bands map back to the real cell. Clicks go out
 * through the report delegates, and mouseCanUsed blocks them while a move animation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO;
using System.Globalization;

namespace ColorBall {
  /// <summary>
  /// Board rows are stored bottom-up: each ball-to-screen conversion uses rule.Height - 1 - y, so
  /// row 0 is drawn in the lowest real row. The per-type methods share the layout fields bx, by,
  /// step, ballRadius and the real-area origins, so computeParamters has to run before any draw or
  /// hit test that reads them.
  /// </summary>
  class ColorBallBoardGui : Canvas {
    /// <summary>
    /// Default rule until a constructor, InitComp or setRule replaces it; the type dispatch and all
    /// sizes read it.
    /// </summary>
    private ColorBallRule rule = ColorBallRule.Rule3;
    /// <summary>
    /// Called with the clicked cell on a left click.
    /// </summary>
    private BoardPositionReport report;
    /// <summary>
    /// Called with the clicked cell on a right click; the Goe type never calls it.
    /// </summary>
    private BoardPositionReport tranformReport;
    /// <summary>
    /// Called with null when the last creation clock of a batch completes, after the status has
    /// been moved on.
    /// </summary>
    private BoardPositionReport createBallReport;

    /// <summary>
    /// Margin kept on every side when fitting the grid, so the usable span is the render size minus
    /// 10.
    /// </summary>
    private const double space = 5.0; // 空白宽度
    /// <summary>
    /// Durations in seconds: creation grows a ball from 0 to full radius, and deletion shrinks it
    /// back to 0.
    /// </summary>
    private const double CREATE_BALL_TIME = 0.25;
    private const double DELETE_BALL_TIME = 0.30;
    /// <summary>
    /// Seconds per path segment, so a move through n cells lasts (n-1)*0.045; a 5-cell path takes
    /// 0.18 s.
    /// </summary>
    private const double MOVE_BALL_TIME = 0.045;
    /// <summary>
    /// Period of one bob-and-squash cycle of the selected ball, repeated forever.
    /// </summary>
    private const double SELECT_BALL_TIME = 0.45;
    /// <summary>
    /// Ball diameter as a fraction of a cell, since ballRadius = step/2*0.87; with step 50 the
    /// radius is 21.75, leaving a gap to the grid lines.
    /// </summary>
    private const double BALL_OF_STEP = 0.87;
    /// <summary>
    /// Set by initConst and null before it runs; the real-board fill, and for Goe the whole canvas.
    /// </summary>
    private Brush REAL_BOARD_BACKGROUND;
    /// <summary>
    /// Fill for the whole canvas beneath the Yuan and Dao bands.
    /// </summary>
    private Brush VISUAL_BOARD_BACKGROUND;
    /// <summary>
    /// Cleared when a move animation starts and set again in the create and delete phases, so
    /// clicks are dropped while a ball travels.
    /// </summary>
    private bool mouseCanUsed = true;
    private double bx = 0.0; // 整个画布起点坐标，为了兼容旧的代码，不要改
    private double by = 0.0; // 同上
    /// <summary>
    /// Cell edge in pixels, which computeParamters recomputes from RenderSize. It starts at -1 so
    /// nothing is drawn before the first layout.
    /// </summary>
    private double step = -1.0; // 单步移动的单位
    /// <summary>
    /// Recomputed along with step; the 45 only holds until the first layout.
    /// </summary>
    private double ballRadius = 45.0; // 半径
    /// <summary>
    /// Public, so code outside this class can set status and the queues that the render pass reads
    /// and rewrites.
    /// </summary>
    public ColorBallRenderData myRenderData = new ColorBallRenderData(); // 渲染数据
    /// <summary>
    /// Palette indexed by a ball's colour byte.
    /// </summary>
    private BallColors ballColors = new BallColors();
    /// <summary>
    /// Extra band cells on each side for Dao; computeParamtersDao sets it to rule.Del - 1, capped
    /// by the board width or height.
    /// </summary>
    private int visualModeXDao = 4; // 虚拟区域，道模式x方向
    private int visualModeYDao = 4;
    /// <summary>
    /// Pixel origin of the real Dao board inside the bands, which is bx plus visualModeXDao cells.
    /// </summary>
    private double realBxDao = 0.0; // 真实区域起点x 方向
    private double realByDao = 0.0;
    /// <summary>
    /// Band cells on the left and on the right for Yuan; Yuan has no vertical bands.
    /// </summary>
    private int visualModeYuan = 4; // 虚拟区域，圆模式的Y方向
    private double realBxYuan = 0.0; // 真实区域，Y方向
    private double realByYuan = 0.0;
    /// <summary>
    /// Hint waiting to be drawn once with its grow animation; the next render moves it into
    /// hadHintBalls.
    /// </summary>
    private BallData hintBall = null;
    /// <summary>
    /// Earlier hints. Every render redraws them as dots a third of the ball radius until init, a
    /// move, setRule or InitComp clears them.
    /// </summary>
    LinkedList<BallData> hadHintBalls = new LinkedList<BallData>();
    /// <summary>
    /// Leaves the rule at its default and the report delegates and brushes unset. InitComp supplies
    /// them, and it has to run before a click reaches report.
    /// </summary>
    public ColorBallBoardGui() {
      this.MouseLeftButtonDown += MouseLeftButtonSelectProcess;
      this.MouseRightButtonDown += MouseRightButtonSelectProcess;
      this.IsAcceptMouseInput = true;
      this.LayoutUpdated += new EventHandler(myLayout);
    }

    /// <summary>
    /// Rebinds the rule and the three callbacks so the same control can be reused, drops old hint
    /// dots and sets the brushes. It leaves myRenderData unchanged and does not request a redraw.
    /// </summary>
    public void InitComp(ColorBallRule rule, BoardPositionReport report, BoardPositionReport report2, BoardPositionReport report3) {
      this.rule = rule;
      this.report = report;
      this.tranformReport = report2;
      this.createBallReport = report3;
      this.hadHintBalls.Clear();
      initConst();
    }

    /// <summary>
    /// Sets the brushes at once but never sets IsAcceptMouseInput, so the field stays false and
    /// clicks are ignored until a caller sets it true.
    /// </summary>
    public ColorBallBoardGui(ColorBallRule rule, BoardPositionReport report, BoardPositionReport report2, BoardPositionReport report3) {
      this.rule = rule;
      this.report = report;
      this.tranformReport = report2;
      this.createBallReport = report3;
      initConst();
      this.MouseLeftButtonDown += MouseLeftButtonSelectProcess;
      this.MouseRightButtonDown += MouseRightButtonSelectProcess;
      this.LayoutUpdated += new EventHandler(myLayout);
    }

    /// <summary>
    /// The new rule changes the type dispatch and the geometry from the next render on. The hint
    /// dots are cleared, so none are drawn on the new layout.
    /// </summary>
    public void setRule(ColorBallRule rule) {
      this.rule = rule;
      this.hadHintBalls.Clear();
    }

    /// <summary>
    /// Queues one hint for an animated draw. If an earlier hint sits at the same x and y, that
    /// first match is removed from hadHintBalls so the cell does not also show a dot. The loop
    /// breaks right after Remove, so the enumerator is not advanced over the changed list. A null
    /// ball changes nothing.
    /// </summary>
    public void hintDisplay(BallData ball) {
      if (ball == null)
        return;
      this.hintBall = ball;
      foreach (BallData p in this.hadHintBalls) {
        if (p == null)
          continue;
        if (this.hintBall.x == p.x && this.hintBall.y == p.y) {
          this.hadHintBalls.Remove(p);
          break;
        }
      }
      this.InvalidateVisual();
    }

    private void myLayout(object sender, EventArgs e) {
  
    }

    /// <summary>
    /// True when the static ball count equals the cell count, for example 81 on a 9x9 board. The
    /// test counts queue entries, not distinct cells.
    /// </summary>
    public bool isFull() {
      return this.myRenderData.staticBalls.Count == (rule.Height * rule.Width);
    }

    /// <summary>
    /// Entry point for WPF drawing. It skips the whole pass when cells would be under 8 px. An
    /// exception from myOnRender has its stack trace written to ty_error.txt in the working
    /// directory. A result of 0 or less, which includes the exception case, draws
    /// myRenderData.backupBalls instead, so the balls are not lost from view.
    /// </summary>
    protected override void OnRender(DrawingContext dc) {
        computeParamters();
        if (this.step < 8)
          return;
        // Height is NaN unless it was set explicitly, and NaN < 10 is false, so only an explicit
        // small Height stops rendering here.
        if (this.Height < 10)
          return;
        // 绘制出错时记录错误，并退回绘制备份的球
        int count = 0;
        try {
            count = myOnRender(dc);
        } catch (Exception e) {
            String msg = e.StackTrace;
            // OpenOrCreate does not truncate, so the trace is written from the start of any
            // existing file. BinaryWriter puts the string's length in front of it.
            FileStream fs = new FileStream("ty_error.txt", FileMode.OpenOrCreate, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(msg);
            w.Close();
            fs.Close();

        }
        // count stays 0 after an exception, when step is between 8 and 10, or when the current
        // mode drew no balls, for example a delete phase whose remaining queue is empty.
        if (count <= 0) {
            drawStaticBalls(dc, this.myRenderData.backupBalls);
        }
    }
    // 返回0，表示绘制有严重问题
    private int myOnRender(DrawingContext dc) {
        // Draws the board and balls for the current status. It returns the number of balls drawn,
        // 1 when it skips on purpose so OnRender draws no backup, and 0 when cells are under 10
        // px. Several cases change status inside the render, so each pass can step the state
        // machine without waiting for its animation to finish.
        if (this.myRenderData.status == OnRenderStatus.NoRenderMode)
            return 1;
        // A canvas whose width plus height is under 30 px is treated as not laid out yet.
        if (this.RenderSize.Width + this.RenderSize.Height < 30) {
          return 1;
        } else {
          computeParamters();
          if (this.step < 10)
            return 0;
          drawBoard(dc);
          int count = 0;
          switch (this.myRenderData.status) {
            case OnRenderStatus.InitMode:
              // The last creation clock calls ballCreatedCompleted, which sets the status again
              // and notifies createBallReport.
              drawBallCreate(dc, this.myRenderData.initModeCreateBall);
              count += this.myRenderData.initModeCreateBall.Count;
              // The created queue becomes the static set, and status moves on within this render,
              // so the next render draws these balls without animation.
              this.myRenderData.staticBalls = this.myRenderData.initModeCreateBall;
              this.myRenderData.status = OnRenderStatus.StaticMode;
              this.hadHintBalls.Clear();
              break;
            // SelectMode: the selected ball pulses on top of the other static balls, and the hints
            // are drawn.
            case OnRenderStatus.SelectMode:
              drawStaticBalls(dc, this.myRenderData.selectModeStaticBalls);
              count += this.myRenderData.selectModeStaticBalls.Count;
              if (this.myRenderData.selectModeSelectBall.isValid(rule)) {
                drawSelectBall(dc, this.myRenderData.selectModeSelectBall);
                count++;
              }
              // Drawn before hintBall moves into the history, so a new hint gets its grow
              // animation exactly once and shows as a dot after that.
              drawHintBall(dc, this.hintBall, this.hadHintBalls);
              if (this.hintBall != null) {
                this.hadHintBalls.AddLast(this.hintBall);
                this.hintBall = null;
              }

              this.myRenderData.staticBalls = this.myRenderData.selectModeStaticBalls;

              // A fresh queue copied from selectModeStaticBalls, so adding the selected ball below
              // leaves the source queue unchanged.
              this.myRenderData.staticBalls = new Queue<BallData>();
              foreach (BallData ball in this.myRenderData.selectModeStaticBalls) {
                this.myRenderData.staticBalls.Enqueue(ball);
              }
              // The selected ball is added only when it is valid, so an invalid selection does not
              // count toward isFull.
              if (this.myRenderData.selectModeSelectBall.isValid(rule))
                this.myRenderData.staticBalls.Enqueue(this.myRenderData.selectModeSelectBall);
              if (isFull())
                drawGameOver(dc);
              break;
            // MoveMode: the balls that stay put are drawn, the mover follows mmMovePath, and
            // clicks are blocked. When the move clock completes, ballMoveCompleted chooses the
            // next phase.
            case OnRenderStatus.MoveMode:
              this.hadHintBalls.Clear();
              drawStaticBalls(dc, this.myRenderData.mmBallsBeforeMove);
              count += this.myRenderData.mmBallsBeforeMove.Count;
              drawBallMove(dc, this.myRenderData.mmMovePath, this.myRenderData.mmMoveBallColor);
              this.mouseCanUsed = false;
              break;
            case OnRenderStatus.MoveContinueModePhase1Create:
              // The moved ball becomes static at the last path cell. This enqueue runs once,
              // because both branches below move the status out of this phase.
              this.myRenderData.mmBallsBeforeMove.Enqueue(new BallData(this.myRenderData.mmMovePath.Last.Value.x, this.myRenderData.mmMovePath.Last.Value.y, this.myRenderData.mmMoveBallColor));
              drawStaticBalls(dc, this.myRenderData.mmBallsBeforeMove);
              count += this.myRenderData.mmBallsBeforeMove.Count;
              drawBallCreate(dc, this.myRenderData.mmBallsCreate);
              count += this.myRenderData.mmBallsCreate.Count;
              this.myRenderData.mmMovePath.Clear();
              this.mouseCanUsed = true;
              // Pending deletions send the next render to the delete phase. Otherwise staticBalls
              // becomes the same queue as mmBallsBeforeMove, with the created balls appended.
              if (this.myRenderData.mmBallsDel.Count > 0) {
                this.myRenderData.status = OnRenderStatus.MoveContinueModePhase2Delete;
              } else {
                // No copy is made here, so appending the created balls also changes
                // mmBallsBeforeMove.
                this.myRenderData.staticBalls = this.myRenderData.mmBallsBeforeMove;
                foreach (BallData ball in this.myRenderData.mmBallsCreate)
                  this.myRenderData.staticBalls.Enqueue(ball);
                this.myRenderData.status = OnRenderStatus.StaticMode;
              }
              break;
            // Delete phase: the removed balls shrink away. The new static set is
            // mmBallsAfterMoveNoCreate plus each created ball that does not match a ball in
            // mmBallsDel. For example, if two of three created balls are in mmBallsDel, only the
            // third is appended.
            case OnRenderStatus.MoveContinueModePhase2Delete:
              drawBallDelete(dc, this.myRenderData.mmBallsDel);
              // staticBalls now refers to mmBallsAfterMoveNoCreate itself, so the appends below
              // change that queue as well.
              this.myRenderData.staticBalls = this.myRenderData.mmBallsAfterMoveNoCreate;
              foreach (BallData ball in this.myRenderData.mmBallsCreate) {
                bool isIn = false;
                foreach (BallData p in this.myRenderData.mmBallsDel)
                  if (p.equals(ball))
                    isIn = true;
                if (!isIn)
                  this.myRenderData.staticBalls.Enqueue(ball);
              }
              // Drawn after the delete animation, so the balls that remain sit on top.
              drawStaticBalls(dc, this.myRenderData.staticBalls);
              count += this.myRenderData.staticBalls.Count;
              this.mouseCanUsed = true;
              this.myRenderData.mmMovePath.Clear();
              this.myRenderData.status = OnRenderStatus.StaticMode;
              break;
            // StaticMode: the resting balls, the hint dots and any pending hint are drawn; a full
            // board also gets the game-over text.
            case OnRenderStatus.StaticMode:
              drawStaticBalls(dc, this.myRenderData.staticBalls);
              count += this.myRenderData.staticBalls.Count;
              drawHintBall(dc, this.hintBall, this.hadHintBalls);
              if (this.hintBall != null) {
                this.hadHintBalls.AddLast(this.hintBall);
                this.hintBall = null;
              }
              if (isFull())
                drawGameOver(dc);
              break;
            case OnRenderStatus.NoRenderMode:
                drawStaticBalls(dc, this.myRenderData.staticBalls);
                count += this.myRenderData.staticBalls.Count;
                drawHintBall(dc, this.hintBall, this.hadHintBalls);
                if (this.hintBall != null) {
                    this.hadHintBalls.AddLast(this.hintBall);
                    this.hintBall = null;
                }
                if (isFull())
                    drawGameOver(dc);
                break;
          }
          return count;
        }
      }
    
    /// <summary>
    /// Completed handler of the move clock that drawMovePath marked as the first, or of the
    /// single-ball move. It creates first if mmBallsCreate has balls, else deletes if mmBallsDel
    /// has balls, else rests, and then forces a redraw so the chosen phase runs.
    /// </summary>
    private void ballMoveCompleted(object sender, EventArgs e) {
      if (this.myRenderData.mmBallsCreate.Count > 0) {
        this.myRenderData.status = OnRenderStatus.MoveContinueModePhase1Create;
      } else if (this.myRenderData.mmBallsDel.Count > 0) {
        this.myRenderData.status = OnRenderStatus.MoveContinueModePhase2Delete;
      } else {
        this.myRenderData.status = OnRenderStatus.StaticMode;
      }
      this.InvalidateVisual();
    }

    /// <summary>
    /// Completed handler of the last creation clock in a batch. Pending deletions go to the delete
    /// phase, otherwise the board rests. The redraw is requested before createBallReport is called,
    /// and the callback receives null, not a position.
    /// </summary>
    private void ballCreatedCompleted(object sender, EventArgs e) {
      if (this.myRenderData.mmBallsDel.Count > 0) {
        this.myRenderData.status = OnRenderStatus.MoveContinueModePhase2Delete;
      } else {
        this.myRenderData.status = OnRenderStatus.StaticMode;
      }
      this.InvalidateVisual();
      this.createBallReport(null);
    }

    /// <summary>
    /// Completed handler of the last deletion clock where one is attached. It ends the turn and
    /// turns clicks back on.
    /// </summary>
    private void ballDeleteCompleted(object sender, EventArgs e) {
      this.myRenderData.status = OnRenderStatus.StaticMode;
      this.mouseCanUsed = true;
      this.InvalidateVisual();
    }
    private bool isAcceptMouseInput;
    /// <summary>
    /// Checked first by both click handlers, before mouseCanUsed.
    /// </summary>
    public bool IsAcceptMouseInput {
      get {
        return isAcceptMouseInput;
      }
      set
      {
        isAcceptMouseInput = value;
      }
    }
    /// <summary>
    /// Right-click path with the same gates as a left click; Goe boards ignore it. The layout is
    /// recomputed first so the hit test uses the current size. A click outside every cell gives
    /// null and is dropped.
    /// </summary>
    private void MouseRightButtonSelectProcess(object sender, MouseEventArgs e) {
      if (!this.IsAcceptMouseInput)
        return;
      if (!this.mouseCanUsed)
        return;
      if (this.rule.Type == ColorBallType.Goe)
        return;
      computeParamters();
      BoardPosition bp = getPos(e);
      if (bp == null)
        return;
      this.tranformReport(bp);
    }

    /// <summary>
    /// Left-click path: the clicked cell, whether real or in a band, goes to report.
    /// </summary>
    private void MouseLeftButtonSelectProcess(object sender, MouseEventArgs e) {
      if (!this.IsAcceptMouseInput)
        return;
      if (!this.mouseCanUsed)
        return;
      computeParamters();
      BoardPosition bp = getPos(e);
      if (bp == null)
        return;
      this.report(bp);
    }

    /// <summary>
    /// Refreshes step, bx, by, ballRadius and the real-area origins for the current rule type and
    /// RenderSize. A type other than these three keeps the previous values, including the initial
    /// step of -1, so OnRender then draws nothing.
    /// </summary>
    private void computeParamters() {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          computeParamtersGoe();
          break;
        case ColorBallType.Yuan:
          computeParamtersYuan();
          break;
        case ColorBallType.Dao:
          computeParamtersDao();
          break;
      }
    }

    /// <summary>
    /// This and the following draw helpers each dispatch on rule.Type to the Goe, Yuan or Dao
    /// variant; any other type draws nothing.
    /// </summary>
    private void drawBoard(DrawingContext dc) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawBoardGoe(dc);
          break;
        case ColorBallType.Yuan:
          drawBoardYuan(dc);
          break;
        case ColorBallType.Dao:
          drawBoardDao(dc);
          break;
      }
    }

    private void drawStaticBalls(DrawingContext dc, Queue<BallData> balls) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawStaticBallsGoe(dc, balls);
          break;
        case ColorBallType.Yuan:
          drawStaticBallsYuan(dc, balls);
          break;
        case ColorBallType.Dao:
          drawStaticBallsDao(dc, balls);
          break;
      }
    }

    private void drawHintBall(DrawingContext dc, BallData ball, LinkedList<BallData> hadHintBalls) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawHintBallGoe(dc, ball, hadHintBalls);
          break;
        case ColorBallType.Yuan:
          drawHintBallYuan(dc, ball, hadHintBalls);
          break;
        case ColorBallType.Dao:
          drawHintBallDao(dc, ball, hadHintBalls);
          break;
      }
    }

    /// <summary>
    /// Returns early for an invalid ball; the per-type methods repeat the same check.
    /// </summary>
    private void drawSelectBall(DrawingContext dc, BallData ball) {
      if (!ball.isValid(this.rule)) return;
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawSelectBallGoe(dc, ball);
          break;
        case ColorBallType.Yuan:
          drawSelectBallYuan(dc, ball);
          break;
        case ColorBallType.Dao:
          drawSelectBallDao(dc, ball);
          break;
      }
    }

    private void drawBallMove(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawBallMoveGoe(dc, path, color);
          break;
        case ColorBallType.Yuan:
          drawBallMoveYuan(dc, path, color);
          break;
        case ColorBallType.Dao:
          drawBallMoveDao(dc, path, color);
          break;
      }
    }

    private void drawBallDelete(DrawingContext dc, Queue<BallData> balls) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawBallDeleteGoe(dc, balls);
          break;
        case ColorBallType.Yuan:
          drawBallDeleteYuan(dc, balls);
          break;
        case ColorBallType.Dao:
          drawBallDeleteDao(dc, balls);
          break;
      }
    }

    private void drawBallCreate(DrawingContext dc, Queue<BallData> balls) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          drawBallCreateGoe(dc, balls);
          break;
        case ColorBallType.Yuan:
          drawBallCreateYuan(dc, balls);
          break;
        case ColorBallType.Dao:
          drawBallCreateDao(dc, balls);
          break;
      }
    }

    /// <summary>
    /// Red text with a font size of one thirteenth of the width, placed a quarter of the way across
    /// and two fifths down. On 600x500 the font is about 46 px, drawn at (150, 200).
    /// </summary>
    private void drawGameOver(DrawingContext dc) {
      if (this.RenderSize.Width < 10 || this.RenderSize.Height < 10)
        return;
      FormattedText gameOverText =
        new FormattedText(
            " GAME OVER",
            CultureInfo.GetCultureInfo("en-us"),
            FlowDirection.LeftToRight,
            new Typeface("Verdana"),
            this.RenderSize.Width / 13,
            Brushes.Red);
      dc.DrawText(gameOverText, new Point(this.RenderSize.Width / 4, this.RenderSize.Height / 5 * 2));
    }

    /// <summary>
    /// Maps the mouse position with the type's hit test; null means the click was outside every
    /// cell, or the type is none of the three.
    /// </summary>
    private BoardPosition getPos(MouseEventArgs e) {
      switch (this.rule.Type) {
        case ColorBallType.Goe:
          return getPosGoe(e);
        case ColorBallType.Yuan:
          return getPosYuan(e);
        case ColorBallType.Dao:
          return getPosDao(e);
        default:
          return null;
      }
    }
    
    /// <summary>
    /// Pulsing selection at centre p. The centre travels a vertical line from r/9 below p to r/9
    /// above it, while the X radius goes from 0.92r to 1.03r and the Y radius from 1.1r to 0.9r.
    /// All three repeat forever with period SELECT_BALL_TIME and without reversing, so each cycle
    /// jumps back to its start. With r = 45 the bob is 5 px and the Y radius runs from 49.5 to
    /// 40.5.
    /// </summary>
    private void drawSelect(DrawingContext dc, Point p, byte color) {
      double x = p.X;
      double y = p.Y;
      
      PathGeometry pg = new PathGeometry();
      PathFigure pf = new PathFigure();
      pf.StartPoint = new Point(x, y + ballRadius / 9.0);
      LineSegment seg = new LineSegment(new Point(x, y - ballRadius / 9.0),false);
      pf.Segments.Add(seg);
      pg.Figures.Add(pf);
      PointAnimationUsingPath pa = new PointAnimationUsingPath();
      pa.PathGeometry = pg;
      pa.Duration = TimeSpan.FromSeconds(SELECT_BALL_TIME); 
      pa.RepeatBehavior = RepeatBehavior.Forever;
      
      DoubleAnimation radiusXAnimation = new DoubleAnimation();
      radiusXAnimation.From = ballRadius / 10.0 * 9.2;
      radiusXAnimation.To = ballRadius / 10.0 * 10.3;
      radiusXAnimation.Duration = new Duration(TimeSpan.FromSeconds(SELECT_BALL_TIME));
      radiusXAnimation.RepeatBehavior = RepeatBehavior.Forever;

      DoubleAnimation radiusYAnimation = new DoubleAnimation();
      radiusYAnimation.From = ballRadius / 10.0 * 11;
      radiusYAnimation.To = ballRadius / 10.0 * 9;
      radiusYAnimation.Duration = new Duration(TimeSpan.FromSeconds(SELECT_BALL_TIME));
      radiusYAnimation.RepeatBehavior = RepeatBehavior.Forever;
      // The path clock supplies the centre while it runs, so the offset base point given here is
      // replaced.
      dc.DrawEllipse(this.ballColors.myColors[color], null, new Point(x + ballRadius, y - ballRadius), pa.CreateClock(), ballRadius, radiusXAnimation.CreateClock(), ballRadius, radiusYAnimation.CreateClock());

    }

    /// <summary>
    /// True when two screen points are one cell apart along a row or column, meaning their
    /// Manhattan distance lies between 0.8 and 1.2 steps. With step 50 a distance of 50 passes,
    /// while 0 (the same point) and 100 (a diagonal or two cells) fail.
    /// </summary>
    private bool adjcent(Point p1, Point p2) {
      double d1 = Math.Abs(p1.X - p2.X);
      double d2 = Math.Abs(p1.Y - p2.Y);
      if ((d1 + d2) > (this.step * 0.8) && (d1 + d2) < (1.2 * this.step)) {
        return true;
      } else
        return false;
    }
    // 画球在仙板上的移动铺助函数
    private void drawMovePath(DrawingContext dc, LinkedList<Point> path, byte color, bool isFirstPath) {
      // Animates one ball along a polyline of screen points, one segment per cell, for
      // (count-1)*MOVE_BALL_TIME seconds. Only the path marked as first subscribes
      // ballMoveCompleted, so the state advances once even when several copies move together.
      if (path == null || path.Count < 2)
        return;
      LinkedListNode<Point> ln = path.First;
      double x = ln.Value.X;
      double y = ln.Value.Y;
      PathGeometry pg = new PathGeometry();
      PathFigure pf = new PathFigure();
      pf.StartPoint = new Point(x, y);
      int count = 0;
      foreach (Point p in path) {
        if (count > 0) {
          LineSegment seg = new LineSegment(p, false);
          pf.Segments.Add(seg);
        }
        count++;
      }
      pg.Figures.Add(pf);
      PointAnimationUsingPath pa = new PointAnimationUsingPath();
      pa.PathGeometry = pg;
      pa.Duration = TimeSpan.FromSeconds((path.Count - 1) * MOVE_BALL_TIME);
      AnimationClock ac = pa.CreateClock();
      if (isFirstPath)
        ac.Completed += new EventHandler(ballMoveCompleted);
      dc.DrawEllipse(this.ballColors.myColors[color], null, new Point(x + ballRadius, y - ballRadius), ac, ballRadius, null, ballRadius, null);
    }

    /// <summary>
    /// Sets the two board brushes; until this runs both stay null.
    /// </summary>
    private void initConst() {
      this.REAL_BOARD_BACKGROUND = Brushes.DarkGray;
      this.VISUAL_BOARD_BACKGROUND = Brushes.NavajoWhite;
    }

    /// <summary>
    /// Fits a grid of rule.Width + 2*vx by rule.Height + 2*vy cells into RenderSize minus the
    /// margins. It takes the smaller cell size and centres the grid on the other axis. Example:
    /// 600x500 with a 9x9 rule and Del 5 gives vx = vy = 4 and 17 cells each way. Since 590/17 &gt;
    /// 490/17, step = 28.82, bx = 55 and by = 5, the real board starts at (170.3, 120.3), and
    /// ballRadius is 12.54.
    /// </summary>
    private void computeParamtersDao() {
      Size renderSize = this.RenderSize;
      // Capped by rule.Width, so a band is never wider than the board; with width 3 and Del 5 the
      // band is 3 cells, not 4, and one whole-width shift is enough to fill it.
      visualModeXDao = rule.Del - 1;// 为了方便计算，自动减去一；
      if (rule.Width < visualModeXDao)
        visualModeXDao = rule.Width;
      this.visualModeYDao = rule.Del - 1;
      if (this.rule.Height < this.visualModeYDao)
        this.visualModeYDao = this.rule.Height;
      if ((renderSize.Width - space * 2) / (rule.Width + visualModeXDao * 2) > (renderSize.Height - space * 2) / (rule.Height + visualModeYDao * 2)) {
        step = (renderSize.Height - space * 2) / (rule.Height + visualModeYDao * 2);
        bx = space + (renderSize.Width - space * 2 - step * (rule.Width + visualModeXDao * 2)) / 2.0;
        by = space;
      } else {
        step = (renderSize.Width - space * 2) / (rule.Width + visualModeXDao * 2);
        by = space + (renderSize.Height - space * 2 - step * (rule.Height + visualModeYDao * 2)) / 2.0;
        bx = space;
      }
      this.realByDao = this.by + step * visualModeYDao;
      this.realBxDao = this.bx + step * visualModeXDao;
      ballRadius = step / 2.0 * BALL_OF_STEP;
    }

    /// <summary>
    /// Fills the whole canvas with the band colour, then the real board rectangle, then draws black
    /// 2.2 px lines over every cell of the extended grid, bands included.
    /// </summary>
    private void drawBoardDao(DrawingContext dc) {
      Rect wholeBoardRect = new Rect(new Point(0, 0), this.RenderSize);

      dc.DrawRectangle(this.VISUAL_BOARD_BACKGROUND, null, wholeBoardRect);

      Size realBoardSize=new Size();
      realBoardSize.Width = step * rule.Width;
      realBoardSize.Height = step * rule.Height;
      Rect realBoardRect = new Rect(new Point(bx + visualModeXDao * step, by + visualModeYDao * step), realBoardSize);

      dc.DrawRectangle(this.REAL_BOARD_BACKGROUND, null, realBoardRect);
      
      Pen pen = new Pen(Brushes.Black, 2.2);
      for (int i = 0; i <= rule.Height + visualModeYDao * 2; i++) {
        Point p1 = new Point(bx, by + i * step);
        Point p2 = new Point(bx + (rule.Width + visualModeXDao * 2) * step, by + i * step);
        dc.DrawLine(pen, p1, p2);
      }
      for (int i = 0; i <= rule.Width + visualModeXDao * 2; i++) {
        Point p1 = new Point(bx + i * step, by);
        Point p2 = new Point(bx + i * step, by + (rule.Height + visualModeYDao * 2) * step);
        dc.DrawLine(pen, p1, p2);
      }
    }

    /// <summary>
    /// Cell (x, y) is centred at realBxDao + (x + 0.5)*step and realByDao + (Height - 1 - y +
    /// 0.5)*step, so y = 0 is the lowest real row. Each ball is also drawn at every band copy that
    /// getVisualPointsDao returns.
    /// </summary>
    private void drawStaticBallsDao(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null) return;
      foreach (BallData b in balls) {
        Point p = new Point(realBxDao + step * b.x + step / 2.0, realByDao + step * (rule.Height - 1 - b.y) + step / 2.0);
        dc.DrawEllipse(this.ballColors.myColors[b.color], null, p, ballRadius, ballRadius);
        Queue<Point> points = getVisualPointsDao(p);
        foreach (Point p2 in points) {
          dc.DrawEllipse(this.ballColors.myColors[b.color], null, p2, ballRadius, ballRadius);
        }
      }
    }

    /// <summary>
    /// Old hints are drawn as dots a third of the radius in the real cell and in its copies. The
    /// new hint grows from a third of the radius to full and back, 0.5 s each way, and each axis of
    /// each copy gets its own clock from the same animation.
    /// </summary>
    private void drawHintBallDao(DrawingContext dc, BallData ball, LinkedList<BallData> hadHintBalls) {
      foreach (BallData b in hadHintBalls) {
        Point p = new Point(realBxDao + step * b.x + step / 2.0, realByDao + step * (rule.Height - 1 - b.y) + step / 2.0);
        dc.DrawEllipse(this.ballColors.myColors[b.color], null, p, ballRadius / 3, ballRadius / 3);
        Queue<Point> points = getVisualPointsDao(p);
        foreach (Point p2 in points) {
          dc.DrawEllipse(this.ballColors.myColors[b.color], null, p2, ballRadius / 3, ballRadius / 3);
        }
      }
      if (ball == null)
        return;
      double x = realBxDao + step * ball.x + step / 2.0;
      double y = realByDao + step * (rule.Height - 1 - ball.y) + step / 2.0;

      DoubleAnimation da = new DoubleAnimation();
      da.From = ballRadius / 3;
      da.To = ballRadius;
      da.Duration = new Duration(TimeSpan.FromSeconds(0.5));
      da.AutoReverse = true;

      dc.DrawEllipse(this.ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
      Queue<Point> points2 = getVisualPointsDao(new Point(x, y));
      foreach (Point p in points2) {
        dc.DrawEllipse(this.ballColors.myColors[ball.color], null, p, null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
      }
    }


    /// <summary>
    /// Applies the pulsing selection to the real cell and to each band copy, so the selection shows
    /// everywhere the ball is drawn.
    /// </summary>
    private void drawSelectBallDao(DrawingContext dc, BallData ball) {
      if (ball == null)
        return;
      if (!ball.isValid(this.rule))
        return;
      double x = realBxDao + step * ball.x + step / 2.0;
      double y = realByDao + step * (rule.Height - 1 - ball.y) + step / 2.0;
      this.drawSelect(dc, new Point(x, y), ball.color);
      Queue<Point> points = getVisualPointsDao(new Point(x, y));
      foreach (Point p in points) {
        this.drawSelect(dc, p, ball.color);
      }
    }

    /// <summary>
    /// Animates a move on the wrapped screen. Each path cell becomes its list of screen points, the
    /// real one and its copies. From each point of the first cell, a chain walks the later cells
    /// and takes the first point one step from the previous one, removing it so no later chain can
    /// reuse it. Every chain that reaches all cells is drawn. Returns false when no chain is
    /// complete.
    /// </summary>
    private bool drawBallMoveDaoNew(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (path == null || path.Count < 2)
        return false;
      bool hadDrawed = false;
      LinkedList<PositionPoints> pps = new LinkedList<PositionPoints>();
      foreach (BoardPosition bp in path) {
        PositionPoints ppTemp = new PositionPoints();
        ppTemp.pos = bp;
        ppTemp.points = positionToPointsDao(bp);
        pps.AddLast(ppTemp);
      }
      PositionPoints first = pps.First.Value;
      pps.RemoveFirst();
      foreach (Point p in first.points) {
        LinkedList<Point> pl = new LinkedList<Point>();
        pl.AddFirst(p);
        Point tempP = p;
        foreach (PositionPoints pTemp in pps) {
          foreach (Point pTemp2 in pTemp.points) {
            if (this.adjcent(pTemp2, tempP)) {
              pl.AddLast(pTemp2);
              pTemp.points.Remove(pTemp2);
              tempP = pTemp2;
              break;
            }
          }
          // pl can only reach path.Count after the last cell has matched, because each later cell
          // adds at most one point.
          if (pl.Count == path.Count) {
            if (!hadDrawed) {
              drawMovePath(dc, pl, color, true);
              hadDrawed = true;
            } else
              drawMovePath(dc, pl, color, false);
          }
        }
      }
      return hadDrawed;
    }
    /// <summary>
    /// Screen centres of one cell, the real centre first and then its band copies; an empty list
    /// for null.
    /// </summary>
    private LinkedList<Point> positionToPointsDao(BoardPosition bp) {
      LinkedList<Point> points = new LinkedList<Point>();
      if (bp == null)
        return points;
      double x = realBxDao + step * bp.x + step / 2.0;
      double y = realByDao + step * (rule.Height - 1 - bp.y) + step / 2.0;
      Point p = new Point(x, y);
      points.AddFirst(p);
      Queue<Point> ps = getVisualPointsDao(p);
      foreach (Point pTemp in ps) {
        points.AddLast(pTemp);
      }
      return points;
    }

    /// <summary>
    /// Falls back to one ball moving through real-board centres when no wrapped chain could be
    /// built.
    /// </summary>
    private void drawBallMoveDao(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (!drawBallMoveDaoNew(dc, path, color)) {
        drawBallMoveDaoOld(dc, path, color);
      }
    }

    /// <summary>
    /// Straight segments between the real centres of successive cells, so a step that wraps across
    /// an edge is drawn as a segment across the board. The clock always reports to
    /// ballMoveCompleted.
    /// </summary>
    private void drawBallMoveDaoOld(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (path == null || path.Count < 2)
        return;
      LinkedListNode<BoardPosition> ln = path.First;
      BoardPosition bp = ln.Value;
      double x = realBxDao + step * bp.x + step / 2.0;
      double y = realByDao + step * (rule.Height - 1 - bp.y) + step / 2.0;
      double nx, ny;
      PathGeometry pg = new PathGeometry();
      PathFigure pf = new PathFigure();
      pf.StartPoint = new Point(x, y);
      int count = 0;
      foreach (BoardPosition bptemp in path) {
        if (count == 0) {
          count++;
          continue;
        }
        nx = realBxDao + step * bptemp.x + step / 2.0;
        ny = realByDao + step * (rule.Height - 1 - bptemp.y) + step / 2.0;
        LineSegment seg = new LineSegment(new Point(nx, ny), false);
        pf.Segments.Add(seg);
      }
      pg.Figures.Add(pf);
      PointAnimationUsingPath pa = new PointAnimationUsingPath();
      pa.PathGeometry = pg;
      pa.Duration = TimeSpan.FromSeconds((path.Count - 1) * MOVE_BALL_TIME);
      AnimationClock ac = pa.CreateClock();
      ac.Completed += new EventHandler(ballMoveCompleted);
      dc.DrawEllipse(this.ballColors.myColors[color], null, new Point(x + ballRadius, y - ballRadius), ac, ballRadius, null, ballRadius, null);
    }

    /// <summary>
    /// Shrinks each ball and its band copies from full radius to 0 over DELETE_BALL_TIME. Each
    /// radius of each copy gets its own clock from the same animation.
    /// </summary>
    private void drawBallDeleteDao(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null)
        return;
      foreach (BallData ball in balls) {
        double x = realBxDao + step * ball.x + step / 2.0;
        double y = realByDao + step * (rule.Height - 1 - ball.y) + step / 2.0;
        DoubleAnimation da = new DoubleAnimation();
        da.From = ballRadius;
        da.To = 0;
        da.Duration = new Duration(TimeSpan.FromSeconds(DELETE_BALL_TIME));
        dc.DrawEllipse(this.ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
        Queue<Point> ps = getVisualPointsDao(new Point(x, y));
        foreach (Point p in ps) {
          dc.DrawEllipse(this.ballColors.myColors[ball.color], null, p, null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
        }
      }
    }

    /// <summary>
    /// Grows each ball and its copies from 0 to full radius. One clock drives both radii and every
    /// copy of a ball, so they grow together. Only the last ball's clock reports completion, so the
    /// batch reports once.
    /// </summary>
    private void drawBallCreateDao(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null || balls.Count == 0)
        return;
      int count = 0;
      foreach (BallData ball in balls) {
        double x = realBxDao + step * ball.x + step / 2.0;
        double y = realByDao + step * (rule.Height - 1 - ball.y) + step / 2.0;
        DoubleAnimation da = new DoubleAnimation();
        da.From = 0;
        da.To = ballRadius;
        da.Duration = new Duration(TimeSpan.FromSeconds(CREATE_BALL_TIME));
        AnimationClock ac = da.CreateClock();
        dc.DrawEllipse(ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, ac, ballRadius, ac);
        Queue<Point> ps = getVisualPointsDao(new Point(x, y));
        foreach (Point p in ps) {
          dc.DrawEllipse(ballColors.myColors[ball.color], null, p, null, ballRadius, ac, ballRadius, ac);
        }
        count++;
        if (count == balls.Count) {
          ac.Completed += new EventHandler(ballCreatedCompleted);
        }
      }
    }
    // 判断所传递的坐标是否落在虚拟区域（显示为灰色的区域）中，如果是，返回所有与其相关的坐标
    private Queue<Point> getVisualPointsDao(Point p) {
      // Shifts p by one board width and/or height in each of eight directions and keeps a shift
      // only when the new centre stays strictly inside the extended grid. Example with width 9 and
      // vx 4: real column 8 is centred at bx + 12.5 steps, so its left copy lands at bx + 3.5
      // steps, in band column 3. Column 0, at bx + 4.5 steps, gets only a right copy, at bx + 13.5
      // steps.
      Queue<Point> ps = new Queue<Point>();

      Point tempPoint;
      if (p.X - rule.Width * step > bx) {
        tempPoint = new Point();
        tempPoint.X = p.X - rule.Width * step;
        tempPoint.Y = p.Y;
        ps.Enqueue(tempPoint);
      }
      // Diagonal copies need both the horizontal and the vertical test to pass, so they appear
      // only in the corner bands.
      if (p.X - rule.Width * step > bx && p.Y - rule.Height * step > by) {
        tempPoint = new Point();
        tempPoint.X = p.X - rule.Width * step;
        tempPoint.Y = p.Y - rule.Height * step;
        ps.Enqueue(tempPoint);
      }
      if (p.X - rule.Width * step > bx && p.Y + rule.Height * step < by + (rule.Height + visualModeYDao * 2) * step) {
        tempPoint = new Point();
        tempPoint.X = p.X - rule.Width * step;
        tempPoint.Y = p.Y + rule.Height * step;
        ps.Enqueue(tempPoint);
      }
      if (p.X + rule.Width * step < bx + (rule.Width + visualModeXDao * 2) * step) {
        tempPoint = new Point();
        tempPoint.X = p.X + rule.Width * step;
        tempPoint.Y = p.Y;
        ps.Enqueue(tempPoint);
      }
      if (p.X + rule.Width * step < bx + (rule.Width + visualModeXDao * 2) * step && p.Y - rule.Height * step > by) {
        tempPoint = new Point();
        tempPoint.X = p.X + rule.Width * step;
        tempPoint.Y = p.Y - rule.Height * step;
        ps.Enqueue(tempPoint);
      }
      if (p.X + rule.Width * step < bx + (rule.Width + visualModeXDao * 2) * step && p.Y + rule.Height * step < by + (rule.Height + visualModeYDao * 2) * step) {
        tempPoint = new Point();
        tempPoint.X = p.X + rule.Width * step;
        tempPoint.Y = p.Y + rule.Height * step;
        ps.Enqueue(tempPoint);
      }

      if (p.Y - rule.Height * step > by) {
        tempPoint = new Point();
        tempPoint.X = p.X;
        tempPoint.Y = p.Y - rule.Height * step;
        ps.Enqueue(tempPoint);
      }
      if (p.Y + rule.Height * step < by + (rule.Height + visualModeYDao * 2) * step) {
        tempPoint = new Point();
        tempPoint.X = p.X;
        tempPoint.Y = p.Y + rule.Height * step;
        ps.Enqueue(tempPoint);
      }
      return ps;
    }
    /// <summary>
    /// Hit test over the extended Dao grid. A left-band cell i maps to column Width - vx + i, a
    /// real cell i to column i, and a right-band cell i to column i. A top-band cell i maps to row
    /// vy - 1 - i and a bottom-band cell i to row Height - 1 - i, which is where getVisualPointsDao
    /// draws the copies. Bounds are strict, so a click exactly on a grid line gives null.
    /// </summary>
    private BoardPosition getPosDao(MouseEventArgs e) {
      Point p = e.GetPosition(this);
      double x = p.X;
      double y = p.Y;
      byte col = 255;
      byte row = 255;

      for (byte i = 0; i < this.visualModeXDao; i++) {
        if (x > bx + step * i && x < bx + step * i + step)
          col = (byte)(rule.Width - visualModeXDao + i);
      }
      for (byte i = 0; i < rule.Width; i++) {
        if (x > realBxDao + step * i && x < realBxDao + step * i + step)
          col = i;
      }
      for (byte i = 0; i < visualModeXDao; i++) {
        if (x > bx + step * (visualModeXDao + rule.Width + i) && x < bx + step * (visualModeXDao + rule.Width + i) + step)
          col = i;
      }
      for (byte i = 0; i < this.visualModeYDao; i++) {
        if (y > by + step * i && y < by + step * i + step) {
          // Top-band rows show copies shifted up by one board height; with vy 4, i = 0 maps to
          // board row 3.
          row = (byte)(this.visualModeYDao - 1 - i);
        }
      }
      for (byte i = 0; i < rule.Height; i++) {
        if (y > realByDao + step * i && y < realByDao + step * i + step)
          row = (byte)(rule.Height - 1 - i);
      }
      for (byte i = 0; i < this.visualModeYDao; i++) {
        if (y > by + step * (visualModeYDao + rule.Height) + step * i && y < by + step * (visualModeYDao + rule.Height) + step * i + step) {
          row = (byte)(rule.Height - 1 - i);
        }
      }

      // 255 is the not-found marker on either axis.
      if (col == 255 || row == 255)
        return null;

      BoardPosition bp = new BoardPosition(col, row);

      return bp;
    }
    /// <summary>
    /// Yuan fit: the grid is rule.Width + 2*v cells wide but only rule.Height tall, so the real
    /// board starts at by and only columns wrap. Example: 600x500, 9x9 and Del 5 give v = 4. Since
    /// 590/17 = 34.7 is not above 490/9 = 54.4, step = 34.71, bx = 5, by = 93.8, and the real board
    /// starts at x = 143.8.
    /// </summary>
    private void computeParamtersYuan() {
      Size renderSize = this.RenderSize;
      visualModeYuan = rule.Del - 1;
      if (rule.Width < visualModeYuan)
        visualModeYuan = rule.Width;
      if ((renderSize.Width - space * 2) / (rule.Width + visualModeYuan * 2) > (renderSize.Height - space * 2) / (rule.Height)) {
        step = (renderSize.Height - space * 2) / rule.Height;
        bx = space + (renderSize.Width - space * 2 - step * (rule.Width + visualModeYuan * 2)) / 2.0;
        by = space;
      } else {
        step = (renderSize.Width - space * 2) / (rule.Width + visualModeYuan * 2);
        by = space + (renderSize.Height - space * 2 - step * (rule.Height)) / 2.0;
        bx = space;
      }
      realByYuan = by;
      realBxYuan = bx + step * visualModeYuan;
      ballRadius = step / 2.0 * BALL_OF_STEP;
    }

    /// <summary>
    /// Band colour over the whole canvas, the real board rectangle offset by v cells, then lines
    /// across the full extended width and the real height only.
    /// </summary>
    private void drawBoardYuan(DrawingContext dc) {
      Rect wholeBoardRect = new Rect(new Point(0, 0), this.RenderSize);

      dc.DrawRectangle(VISUAL_BOARD_BACKGROUND, null, wholeBoardRect);

      Size realBoardSize = new Size();
      realBoardSize.Width = step * rule.Width;
      realBoardSize.Height = step * rule.Height;
      Rect realBoardRect = new Rect(new Point(bx + visualModeYuan * step, by), realBoardSize);

      dc.DrawRectangle(this.REAL_BOARD_BACKGROUND, null, realBoardRect);
      
      Pen pen = new Pen(Brushes.Black, 2.2);
      for (int i = 0; i <= rule.Height; i++) {
        Point p1 = new Point(bx, by + i * step);
        Point p2 = new Point(bx + (rule.Width + visualModeYuan * 2) * step, by + i * step);
        dc.DrawLine(pen, p1, p2);
      }
      for (int i = 0; i <= rule.Width + visualModeYuan * 2; i++) {
        Point p1 = new Point(bx + i * step, by);
        Point p2 = new Point(bx + i * step, by + (rule.Height)* step);
        dc.DrawLine(pen, p1, p2);
      }
    }

    /// <summary>
    /// Same bottom-up cell centres as Dao, with copies only to the left and the right.
    /// </summary>
    private void drawStaticBallsYuan(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null) return;
      foreach (BallData b in balls) {
        Point p = new Point(realBxYuan + step * b.x + step / 2.0, realByYuan + step * (rule.Height - 1 - b.y) + step / 2.0);
        dc.DrawEllipse(this.ballColors.myColors[b.color], null, p, ballRadius, ballRadius);
        Queue<Point> points = getVisualPointsYuan(p);
        foreach (Point p2 in points) {
          dc.DrawEllipse(this.ballColors.myColors[b.color], null, p2, ballRadius, ballRadius);
        }
      }
    }

    /// <summary>
    /// Hint dots and the grow animation as in the Dao version, using Yuan's horizontal copies.
    /// </summary>
    private void drawHintBallYuan(DrawingContext dc, BallData ball, LinkedList<BallData> hadHintBalls) {
      foreach (BallData b in hadHintBalls) {
        Point p = new Point(realBxYuan + step * b.x + step / 2.0, realByYuan + step * (rule.Height - 1 - b.y) + step / 2.0);
        dc.DrawEllipse(this.ballColors.myColors[b.color], null, p, ballRadius / 3, ballRadius / 3);
        Queue<Point> points = getVisualPointsYuan(p);
        foreach (Point p2 in points) {
          dc.DrawEllipse(this.ballColors.myColors[b.color], null, p2, ballRadius / 3, ballRadius / 3);
        }
      }
      if (ball == null)
        return;
      double x = realBxYuan + step * ball.x + step / 2.0;
      double y = realByYuan + step * (rule.Height - 1 - ball.y) + step / 2.0;

      DoubleAnimation da = new DoubleAnimation();
      da.From = ballRadius / 3;
      da.To = ballRadius;
      da.Duration = new Duration(TimeSpan.FromSeconds(0.5));
      da.AutoReverse = true;

      dc.DrawEllipse(this.ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
      Queue<Point> points2 = getVisualPointsYuan(new Point(x, y));
      foreach (Point p in points2) {
        dc.DrawEllipse(this.ballColors.myColors[ball.color], null, p, null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
      }
    }


    private void drawSelectBallYuan(DrawingContext dc, BallData ball) {
      if (ball == null)
        return;
      if (!ball.isValid(this.rule))
        return;
      double x = realBxYuan + step * ball.x + step / 2.0;
      double y = realByYuan + step * (rule.Height - 1 - ball.y) + step / 2.0;
      this.drawSelect(dc, new Point(x, y), ball.color);
      Queue<Point> points = getVisualPointsYuan(new Point(x, y));
      foreach (Point p in points) {
        this.drawSelect(dc, p, ball.color);
      }
    }

    private LinkedList<Point> positionToPointsYuan(BoardPosition bp) {
      LinkedList<Point> points = new LinkedList<Point>();
      if (bp == null)
        return points;
      double x = realBxYuan + step * bp.x + step / 2.0;
      double y = realByYuan + step * (rule.Height - 1 - bp.y) + step / 2.0;
      Point p = new Point(x, y);
      points.AddFirst(p);
      Queue<Point> ps = getVisualPointsYuan(p);
      foreach (Point pTemp in ps) {
        points.AddLast(pTemp);
      }
      return points;
    }

    private void drawBallMoveYuan(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (!drawBallMoveYuanNew(dc, path, color)) {
        drawBallMoveYuanOld(dc, path, color);
      }
    }
    /// <summary>
    /// Same chain building as drawBallMoveDaoNew, over Yuan's horizontal copies; a false result
    /// makes drawBallMoveYuan fall back to the single-ball path.
    /// </summary>
    private bool drawBallMoveYuanNew(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (path == null || path.Count < 2)
        return false;
      bool hadDrawed = false;
      LinkedList<PositionPoints> pps = new LinkedList<PositionPoints>();
      foreach (BoardPosition bp in path) {
        PositionPoints ppTemp = new PositionPoints();
        ppTemp.pos = bp;
        ppTemp.points = positionToPointsYuan(bp);
        pps.AddLast(ppTemp);
      }
      PositionPoints first = pps.First.Value;
      pps.RemoveFirst();
      foreach (Point p in first.points) {
        LinkedList<Point> pl = new LinkedList<Point>();
        pl.AddFirst(p);
        Point tempP = p;
        foreach (PositionPoints pTemp in pps) {
          foreach (Point pTemp2 in pTemp.points) {
            if (this.adjcent(pTemp2, tempP)) {
              pl.AddLast(pTemp2);
              pTemp.points.Remove(pTemp2);
              tempP = pTemp2;
              break;
            }
          }
          if (pl.Count == path.Count) {
            if (!hadDrawed) {
              drawMovePath(dc, pl, color, true);
              hadDrawed = true;
            } else
              drawMovePath(dc, pl, color, false);
          }
        }
      }
      return hadDrawed;
    }

    private void drawBallMoveYuanOld(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (path == null || path.Count < 2)
        return;
      LinkedListNode<BoardPosition> ln = path.First;
      BoardPosition bp = ln.Value;
      double x = realBxYuan + step * bp.x + step / 2.0;
      double y = realByYuan + step * (rule.Height - 1 - bp.y) + step / 2.0;
      double nx, ny;
      PathGeometry pg = new PathGeometry();
      PathFigure pf = new PathFigure();
      pf.StartPoint = new Point(x, y);
      int count = 0;
      foreach (BoardPosition bptemp in path) {
        if (count == 0) {
          count++;
          continue;
        }
        nx = realBxYuan + step * bptemp.x + step / 2.0;
        ny = realByYuan + step * (rule.Height - 1 - bptemp.y) + step / 2.0;
        LineSegment seg = new LineSegment(new Point(nx, ny), false);
        pf.Segments.Add(seg);
      }
      pg.Figures.Add(pf);
      PointAnimationUsingPath pa = new PointAnimationUsingPath();
      pa.PathGeometry = pg;
      pa.Duration = TimeSpan.FromSeconds((path.Count - 1) * MOVE_BALL_TIME);
      AnimationClock ac = pa.CreateClock();
      ac.Completed += new EventHandler(ballMoveCompleted);
      dc.DrawEllipse(ballColors.myColors[color], null, new Point(x + ballRadius, y - ballRadius), ac, ballRadius, null, ballRadius, null);
    }

    /// <summary>
    /// Shrinks each ball and its copies over DELETE_BALL_TIME with one shared clock per ball. The
    /// last ball's clock calls ballDeleteCompleted to end the turn; an empty queue returns before
    /// any clock exists.
    /// </summary>
    private void drawBallDeleteYuan(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null || balls.Count == 0)
        return;
      int count = 0;
      foreach (BallData ball in balls) {
        double x = realBxYuan + step * ball.x + step / 2.0;
        double y = realByYuan + step * (rule.Height - 1 - ball.y) + step / 2.0;
        DoubleAnimation da = new DoubleAnimation();
        da.From = ballRadius;
        da.To = 0;
        da.Duration = new Duration(TimeSpan.FromSeconds(DELETE_BALL_TIME));
        AnimationClock ac = da.CreateClock();
        dc.DrawEllipse(ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, ac, ballRadius, ac);
        Queue<Point> ps = getVisualPointsYuan(new Point(x, y));
        foreach (Point p in ps) {
          dc.DrawEllipse(ballColors.myColors[ball.color], null, p, null, ballRadius, ac, ballRadius, ac);
        }
        count++;
        if (count == balls.Count) {
          ac.Completed += new EventHandler(ballDeleteCompleted);
        }
      }
    }

    /// <summary>
    /// Grows the new balls and their horizontal copies together; the last ball's clock calls
    /// ballCreatedCompleted.
    /// </summary>
    private void drawBallCreateYuan(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null || balls.Count == 0)
        return;
      int count = 0;
      foreach (BallData ball in balls) {
        double x = realBxYuan + step * ball.x + step / 2.0;
        double y = realByYuan + step * (rule.Height - 1 - ball.y) + step / 2.0;
        DoubleAnimation da = new DoubleAnimation();
        da.From = 0;
        da.To = ballRadius;
        da.Duration = new Duration(TimeSpan.FromSeconds(CREATE_BALL_TIME));
        AnimationClock ac = da.CreateClock();
        dc.DrawEllipse(ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, ac, ballRadius, ac);
        Queue<Point> ps = getVisualPointsYuan(new Point(x, y));
        foreach (Point p in ps) {
          dc.DrawEllipse(ballColors.myColors[ball.color], null, p, null, ballRadius, ac, ballRadius, ac);
        }
        count++;
        if (count == balls.Count) {
          ac.Completed += new EventHandler(ballCreatedCompleted);
        }
      }
    }
    // 判断所传递的坐标是否落在虚拟区域（显示为灰色的区域）中，如果是，返回所有与其相关的坐标
    private Queue<Point> getVisualPointsYuan(Point p) {
      // A centre is also drawn one board width to the left or right when that stays strictly
      // inside the extended width.
      Queue<Point> ps = new Queue<Point>();
      Point tempPoint;
      if (p.X - rule.Width * step > bx) {
        tempPoint = new Point();
        tempPoint.X = p.X - rule.Width * step;
        tempPoint.Y = p.Y;
        ps.Enqueue(tempPoint);
      }
      if (p.X + rule.Width * step < bx + (rule.Width + visualModeYuan * 2) * step) {
        tempPoint = new Point();
        tempPoint.X = p.X + rule.Width * step;
        tempPoint.Y = p.Y;
        ps.Enqueue(tempPoint);
      }
      return ps;
    }
    /// <summary>
    /// Columns wrap as in getPosDao, but rows are accepted only inside the real board, since Yuan
    /// has no vertical bands.
    /// </summary>
    private BoardPosition getPosYuan(MouseEventArgs e) {
      Point p = e.GetPosition(this);
      double x = p.X;
      double y = p.Y;
      byte col = 255;
      byte row = 255;

      for (byte i = 0; i < visualModeYuan; i++) {
        if (x > bx + step * i && x < bx + step * i + step)
          col = (byte)(rule.Width - visualModeYuan + i);
      }
      for (byte i = 0; i < rule.Width; i++) {
        if (x > realBxYuan + step * i && x < realBxYuan + step * i + step)
          col = i;
      }
      for (byte i = 0; i < visualModeYuan; i++) {
        if (x > bx + step * (visualModeYuan + rule.Width + i) && x < bx + step * (visualModeYuan + rule.Width + i) + step)
          col = i;
      }
      for (byte i = 0; i < rule.Height; i++) {
        if (y > realByYuan + step * i && y < realByYuan + step * i + step)
          row = (byte)(rule.Height - 1 - i);
      }
      if (col == 255 || row == 255)
        return null;

      BoardPosition bp = new BoardPosition(col, row);

      return bp;
    }
    /// <summary>
    /// Plain fit without bands. The branch test compares RenderSize ratios without the margin,
    /// while step uses the size minus the margins. Example: 600x500 with 9x9 gives 600/9 &gt;
    /// 500/9, so step = 490/9 = 54.44, bx = 55, by = 5 and ballRadius = 23.68.
    /// </summary>
    private void computeParamtersGoe() {
      Size renderSize = this.RenderSize;
      if (renderSize.Width / this.rule.Width > renderSize.Height / this.rule.Height) {
        step = (renderSize.Height - space * 2) / this.rule.Height;
        bx = space + (renderSize.Width - space * 2 - step * this.rule.Width) / 2.0;
        by = space;
      } else {
        step = (renderSize.Width - space * 2) / this.rule.Width;
        by = space + (renderSize.Height - space * 2 - step * this.rule.Height) / 2.0;
        bx = space;
      }
      ballRadius = step / 2.0 * BALL_OF_STEP;
    }
    /// <summary>
    /// The real background covers the whole canvas, and the lines bound only the real cells.
    /// </summary>
    private void drawBoardGoe(DrawingContext dc) {
      Rect r = new Rect(new Point(0, 0), this.RenderSize);
      dc.DrawRectangle(this.REAL_BOARD_BACKGROUND, null, r);
      Pen pen = new Pen(Brushes.Black, 2.2);
      for (int i = 0; i <= rule.Height; i++) {
        Point p1 = new Point(bx, by + i * step);
        Point p2 = new Point(bx + rule.Width * step, by + i * step);
        dc.DrawLine(pen, p1, p2);
      }
      for (int i = 0; i <= rule.Width; i++) {
        Point p1 = new Point(bx + i * step, by);
        Point p2 = new Point(bx + i * step, by + rule.Height * step);
        dc.DrawLine(pen, p1, p2);
      }
    }

    /// <summary>
    /// Same bottom-up centres as the other types, measured from bx and by because there are no
    /// bands.
    /// </summary>
    private void drawStaticBallsGoe(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null) return;
      foreach (BallData b in balls) {
        Point p = new Point(bx + step * b.x + step / 2.0, by + step * (rule.Height - 1 - b.y) + step / 2.0);
        dc.DrawEllipse(this.ballColors.myColors[b.color], null, p, ballRadius, ballRadius);
      }
    }

    /// <summary>
    /// Hint dots and the grow animation without any copies.
    /// </summary>
    private void drawHintBallGoe(DrawingContext dc, BallData ball, LinkedList<BallData> hadHintBalls) {
      foreach (BallData b in hadHintBalls) {
        Point p = new Point(bx + step * b.x + step / 2.0, by + step * (rule.Height - 1 - b.y) + step / 2.0);
        dc.DrawEllipse(this.ballColors.myColors[b.color], null, p, ballRadius / 3, ballRadius / 3);
      }
      if (ball == null)
        return;
      double x = bx + step * ball.x + step / 2.0;
      double y = by + step * (rule.Height - 1 - ball.y) + step / 2.0;

      DoubleAnimation da = new DoubleAnimation();
      da.From = ballRadius / 3;
      da.To = ballRadius;
      da.Duration = new Duration(TimeSpan.FromSeconds(0.5));
      da.AutoReverse = true;

      dc.DrawEllipse(this.ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, da.CreateClock(), ballRadius, da.CreateClock());
    }

    private void drawSelectBallGoe(DrawingContext dc, BallData ball) {
      if (ball == null)
        return;
      if (!ball.isValid(this.rule))
        return;
      double x = bx + step * ball.x + step / 2.0;
      double y = by + step * (rule.Height - 1 - ball.y) + step / 2.0;
      this.drawSelect(dc, new Point(x, y), ball.color);
    }

    /// <summary>
    /// One ball on straight segments between cell centres, reporting to ballMoveCompleted when
    /// done.
    /// </summary>
    private void drawBallMoveGoe(DrawingContext dc, LinkedList<BoardPosition> path, byte color) {
      if (path == null || path.Count < 2)
        return;
      LinkedListNode<BoardPosition> ln = path.First;
      BoardPosition bp = ln.Value;
      double x = bx + step * bp.x + step / 2.0;
      double y = by + step * (rule.Height - 1 - bp.y) + step / 2.0;
      double nx, ny;
      PathGeometry pg = new PathGeometry();
      PathFigure pf = new PathFigure();
      pf.StartPoint = new Point(x, y);
      int count = 0;
      foreach (BoardPosition bptemp in path) {
        if(count==0){
          count++;
          continue;
        }
        nx = bx + step * bptemp.x + step / 2.0;
        ny = by + step * (rule.Height - 1 - bptemp.y) + step / 2.0;
        LineSegment seg = new LineSegment(new Point(nx, ny),false);
        pf.Segments.Add(seg);
      }
      pg.Figures.Add(pf);
      PointAnimationUsingPath pa = new PointAnimationUsingPath();
      pa.PathGeometry = pg;
      pa.Duration = TimeSpan.FromSeconds((path.Count - 1) * MOVE_BALL_TIME);
      AnimationClock ac = pa.CreateClock();
      ac.Completed += new EventHandler(ballMoveCompleted);
      dc.DrawEllipse(this.ballColors.myColors[color], null, new Point(x + ballRadius, y - ballRadius), ac, ballRadius, null, ballRadius, null);
    }

    /// <summary>
    /// Shrinks each ball with one shared clock; the last ball's clock calls ballDeleteCompleted.
    /// </summary>
    private void drawBallDeleteGoe(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null || balls.Count == 0)
        return;
      int count = 0;
      foreach (BallData ball in balls) {
        double x = bx + step * ball.x + step / 2.0;
        double y = by + step * (rule.Height - 1 - ball.y) + step / 2.0;
        DoubleAnimation da = new DoubleAnimation();
        da.From = ballRadius;
        da.To = 0;
        da.Duration = new Duration(TimeSpan.FromSeconds(DELETE_BALL_TIME));
        AnimationClock ac = da.CreateClock();
        dc.DrawEllipse(ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, ac, ballRadius, ac);
        count++;
        if (count == balls.Count) {
          ac.Completed += new EventHandler(ballDeleteCompleted);
        }
      }
    }

    /// <summary>
    /// Grows each ball from 0 to full radius; the last ball's clock calls ballCreatedCompleted.
    /// </summary>
    private void drawBallCreateGoe(DrawingContext dc, Queue<BallData> balls) {
      if (balls == null || balls.Count == 0)
        return;
      int count = 0;
      foreach (BallData ball in balls) {
        double x = bx + step * ball.x + step / 2.0;
        double y = by + step * (rule.Height - 1 - ball.y) + step / 2.0;
        DoubleAnimation da = new DoubleAnimation();
        da.From = 0;
        da.To = ballRadius;
        da.Duration = new Duration(TimeSpan.FromSeconds(CREATE_BALL_TIME));
        AnimationClock ac = da.CreateClock();
        dc.DrawEllipse(ballColors.myColors[ball.color], null, new Point(x, y), null, ballRadius, ac, ballRadius, ac);
        count++;
        if (count == balls.Count) {
          ac.Completed += new EventHandler(ballCreatedCompleted);
        }
      }
    }
    /// <summary>
    /// Hit test over real cells only, with rows flipped so the bottom screen row is row 0. Strict
    /// bounds make a click on a grid line return null.
    /// </summary>
    private BoardPosition getPosGoe(MouseEventArgs e) {
      Point p = e.GetPosition(this);
      double x = p.X;
      double y = p.Y;
      byte col = 255;
      byte row = 255;
      
      for (byte i = 0; i < rule.Width; i++) {
        if (x > bx + step * i & x < bx + step * i + step)
          col = i;
      }
      for (byte i = 0; i < rule.Height; i++) {
        if (y > by + step * i & y < by + step * i + step)
          row = (byte)(rule.Height - 1 - i);
      }
      if (col == 255 || row == 255)
        return null;

      BoardPosition bp = new BoardPosition(col, row);

      return bp;
    }
  }
}
