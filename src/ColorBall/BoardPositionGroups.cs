/*
 * Groups board positions into connected areas and finds a step-by-step path between two positions
 * in the same area, with the passed rule deciding adjacency. add creates a group for the new
 * position and absorbs every existing group that touches it, so a position that joins two areas
 * fuses them into one group at the front of the list. getPath first asks isInOneArea for a group
 * holding both ends. If there is one, it runs a breadth-first search over a copy of that group's
 * positions. The search returns null when no group holds both ends and an empty list when the
 * search finds no route.
 */
using System.Collections.Generic;

namespace ColorBall
{
    class BoardPositionGroups
    {
        public void add(BoardPosition b, ColorBallRule rule)
        {
            LinkedList<BoardPositionGroup> removes = new LinkedList<BoardPositionGroup>();
            BoardPositionGroup newGroup = new BoardPositionGroup();
            newGroup.add(b);
            // Every group adjacent to b is collected and folded into newGroup, so one call can
            // merge several areas.
            foreach (BoardPositionGroup g in this.mem)
            {
                if (g.adjacent(b, rule))
                {
                    removes.AddLast(g);
                    newGroup.add(g);
                }
            }
            // Groups are removed in a second loop because a LinkedList cannot be changed while a
            // foreach is enumerating it.
            foreach (BoardPositionGroup g in removes)
            {
                this.mem.Remove(g);
            }
            this.mem.AddFirst(newGroup);
        }

        /**
         * 返回同时包含p1和p2的区域，若不存在则返回null
         */
        public BoardPositionGroup isInOneArea(BoardPosition p1, BoardPosition p2)
        {
            // Returns the first group in list order that contains both positions.
            foreach(BoardPositionGroup g in mem) {
                if (g.contain(p1) && g.contain(p2)) {
                    return g;
                }
            }
            return null;
        }

        public LinkedList<BoardPosition> getPath(BoardPosition source, BoardPosition dest, ColorBallRule rule)
        {
            BoardPositionGroup g = this.isInOneArea(source, dest);
            if (g == null)
                return null;
            LinkedList<BoardPosition> path = new LinkedList<BoardPosition>();
            LinkedList<BoardPath> paths = new LinkedList<BoardPath>();
            BoardPath boardPath = new BoardPath();
            // The search starts from a single path whose current end is the source.
            boardPath.dest = source;
            paths.AddFirst(boardPath);
            // The search takes positions off a copy, so the stored group stays whole.
            LinkedList<BoardPosition> mem = new LinkedList<BoardPosition>(g.mem);
            // Each pass of the outer loop builds npaths, the positions one step further out.
            // Reassigning paths inside the foreach does not change the list being enumerated,
            // because foreach already holds its enumerator.
            while (true)
            {
                // Ends when every position has been reached or no new frontier was found. The
                // method then returns the empty list created above, which differs from the null
                // returned for separate areas.
                if (mem.Count == 0 || paths.Count == 0)
                {
                    break;
                }
                LinkedList<BoardPath> npaths = new LinkedList<BoardPath>();
                foreach (BoardPath pt in paths)
                {
                    LinkedList<BoardPosition> removes = new LinkedList<BoardPosition>();
                    foreach (BoardPosition npp in mem)
                    {
                        if (npp.adjacent(pt.dest, rule))
                        {
                            // The returned list is the path's earlier steps, then its end, then
                            // dest, so it includes both source and dest.
                            if (npp.equals(dest))
                            {
                                path = pt.path;
                                path.AddLast(pt.dest);
                                path.AddLast(npp);
                                return path;
                            }
                            BoardPath npt = new BoardPath();
                            npt.dest = npp;
                            npt.add(pt.path);
                            npt.add(pt.dest);
                            npaths.AddLast(npt);
                            // Reached positions are taken off the copy so they are not expanded
                            // again, which keeps each position on its first (shortest) path.
                            removes.AddLast(npp);
                        }
                    }
                    foreach (BoardPosition p in removes)
                    {
                        mem.Remove(p);
                    }
                    paths = npaths;
                }
            }
            return path;
        }

        /// <summary>
        /// Each group is a separate connected area, and add keeps groups that touch a new position
        /// merged.
        /// </summary>
        protected LinkedList<BoardPositionGroup> mem = new LinkedList<BoardPositionGroup>();		
    }
}
