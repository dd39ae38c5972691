/*
 * Holds a BoardPosition, null until set, and a linked list of Points.
 */
using System.Collections.Generic;
using Weiqi;
using System.Windows;

namespace ColorBall
{
    class PositionPoints
    {
        public BoardPosition pos = null;
        public LinkedList<Point> points = new LinkedList<Point>();
    }
}
