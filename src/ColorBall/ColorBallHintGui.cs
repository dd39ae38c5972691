/*
 * Draws a grid of upcoming balls on a Canvas and reports which ball the user clicks. On each
 * render, OnRender sizes square cells from the current RenderSize and the rule's EveryCreate
 * columns by Future rows, draws the grid lines, then places balls in list order starting from the
 * bottom row. A left click is mapped to a cell, the cell to an index in futureBalls, and that ball
 * is passed to the hintDsiplay delegate. rule and futureBalls come from a constructor, InitComp or
 * setData, and OnRender reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;

namespace ColorBall
{
  class ColorBallHintGui : Canvas
  {
    private BallColors ballColors = new BallColors();
    private LinkedList<BallData> futureBalls;
    private ColorBallRule rule;
    private ColorBallReport hintDsiplay;
    //---locations of the balls, and the background board---
    private double bx = 0, by = 0, step = 100;
    /// <summary>
    /// Placeholder value; computeParamters overwrites it on every render.
    /// </summary>
    private double ballRadius = 45;
    //-------------------------------------------------------------------------
    //hintDsiplay  ---report to the ColorBallGui the clicked future ball
    //-------------------------------------------------------------------------
    public ColorBallHintGui()
    {
      // Rule3 and an empty list are only defaults until InitComp or setData replaces them.
      rule = ColorBallRule.Rule3;
      futureBalls = new LinkedList<BallData>();
      MouseLeftButtonDown += new MouseButtonEventHandler(MouseLeftButtonSelectProcess);
      LayoutUpdated += new EventHandler(myLayout);
    }

    public void InitComp(ColorBallRule rule, LinkedList<BallData> futureBalls, ColorBallReport hintDsiplay)
    {
      this.rule = rule;
      this.futureBalls = futureBalls;
      this.hintDsiplay = hintDsiplay;
    }

    public ColorBallHintGui(ColorBallRule rule, LinkedList<BallData> futureBalls, ColorBallReport hintDsiplay)
    {
      this.rule = rule;
      this.futureBalls = futureBalls;
      this.hintDsiplay = hintDsiplay;
      MouseLeftButtonDown += new MouseButtonEventHandler(MouseLeftButtonSelectProcess);
      LayoutUpdated += new EventHandler(myLayout);
    }
    //---------------------------------------------------------------------
    public void setData(ColorBallRule rule, LinkedList<BallData> futureBalls)
    {
      this.rule = rule;
      this.futureBalls = futureBalls;
    }
    private void myLayout(object sender, EventArgs e)
    {
    }
    //---------------------------------------------------------------------
    protected override void OnRender(DrawingContext dc)
    {
      // Skips drawing when the assigned Height is below 5.
      if (Height < 5) return;
      computeParamters();
      drawBoard(dc);
      drawBalls(dc);
    }
    //---------------------------------------------------------------------
    private void MouseLeftButtonSelectProcess(object sender, MouseEventArgs e)
    {
      //---get the x,y position of click---
      int pnb = getPos(e);
      if (pnb < 0) return;
      // LinkedList has no indexer, so the ball at index pnb is found by counting during the walk.
      int count = 0;
      foreach (var b in futureBalls)
      {
        if (count == pnb)
        {
          hintDsiplay(b);
          return;
        }
        count++;
      }
    }
    //-------------------------------------------------------------------------------------
    private int getPos(MouseEventArgs e)
    {
      int pnb = -1;
      Point pt = e.GetPosition(this);
      double x = pt.X; ;
      double y = pt.Y;
      int xpos = -1;
      int ypos = -1;
      //---获取x---
      for (int i = 0; i < rule.EveryCreate; i++)
      {
        // Both cell edges count as inside, so a click on a shared line matches two cells and the
        // higher i wins because later iterations overwrite xpos.
        if (x >= bx + step * i & x <= bx + step * i + step) xpos = i;
      }
      //---获取y---
      for (int i = 0; i < rule.Future; i++)
      {
        // Rows are numbered from the bottom: with Future 3, the top row (i 0) gives ypos 2 and the
        // bottom row (i 2) gives ypos 0.
        if (y >= by + step * i & y <= by + step * i + step) ypos = rule.Future - i - 1;
      }
      if (xpos >= 0 && ypos >= 0)
      {
        // One-based slot number, read across each row from the bottom; with EveryCreate 3, ypos 1
        // and xpos 2 it gives 6, so a list with fewer than 6 balls leaves pnb at -1 for an empty
        // cell.
        int xy = rule.EveryCreate * ypos + xpos + 1;
        if (xy <= futureBalls.Count)
        {
          pnb = xy - 1;//pnb 0..
        }
      }
      return pnb;
    }//getPos
    //-------------------------------------------------------------------------------------
    //-------------------------------------------------------------------------------------
    private void drawBoard(DrawingContext dc)
    {
      Pen mybrush = new Pen(Brushes.Black, 1.2);
      for (int i = 0; i <= rule.EveryCreate; i++)
      {
        Point x = new Point(bx + i * step, by);
        Point y = new Point(bx + i * step, by + rule.Future * step);
        dc.DrawLine(mybrush, x, y);
      }
      for (int i = 0; i <= rule.Future; i++)
      {
        Point x = new Point(bx, by + i * step);
        Point y = new Point(bx + rule.EveryCreate * step, by + i * step);
        dc.DrawLine(mybrush, x, y);
      }
    }
    private void drawBalls(DrawingContext dc)
    {
      int i = 0, j = 1;
      foreach (var c in futureBalls)
      {
        // j starts at 1, so the first row sits in the bottom cell row; with Future 3 and step 100
        // the first centre has y 250, and after EveryCreate balls i wraps to 0 and the next row is
        // drawn one step higher.
        Point center = new Point(bx + step * i + step / 2, by + step * (rule.Future - j) + step / 2);
        // The ball's colour value, cast to int, indexes the palette.
        dc.DrawEllipse(ballColors.myColors[(int)c.color], null, center, ballRadius, ballRadius);
        i++;
        if (i == rule.EveryCreate)
        {
          j++; i = 0;
        }
      }
    }
    //--------------------------------------------------------------------
    private void computeParamters()
    {
      Size s = RenderSize;
      bx = by = 0;
      // The smaller of column width and row height keeps cells square and inside the control; 300
      // by 200 with 3 columns and 4 rows gives step 50.
      double w = s.Width / rule.EveryCreate, h = s.Height / rule.Future;
      if (w > h) step = h; else step = w;
      // Leaves a 2-pixel gap inside each cell, so step 50 gives radius 23.
      ballRadius = step / 2 - 2;
    }
  }
}
