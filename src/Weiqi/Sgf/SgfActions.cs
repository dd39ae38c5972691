/*
 * Collects the properties of one SGF node segment in order; startPosition and endPosition bound
 * that segment, both ends inclusive, within the node's content string.
 */
namespace Weiqi.Sgf
{
    using System;

    public class SgfActions
    {
        public int endPosition = -1;
        private SgfAction[] nodeActions = null;
        public int startPosition = -1;

        public SgfActions(int startPos, int endPos)
        {
            this.startPosition = startPos;
            this.endPosition = endPos;
        }

        /// <summary>
        /// Appends a new empty property and returns it so the caller can set its name and values.
        /// </summary>
        public SgfAction addAction()
        {
            if (this.nodeActions == null)
            {
                this.nodeActions = new SgfAction[1];
            }
            else
            {
                Array.Resize<SgfAction>(ref this.nodeActions, this.nodeActions.Length + 1);
            }
            this.nodeActions[this.nodeActions.Length - 1] = new SgfAction();
            return this.nodeActions[this.nodeActions.Length - 1];
        }

        /// <summary>
        /// Values go to the most recently added property; with none yet they are dropped.
        /// </summary>
        public void addSubAction(SgfSubAction subAction)
        {
            if (this.nodeActions != null)
            {
                this.nodeActions[this.nodeActions.Length - 1].add(subAction);
            }
        }

        /// <summary>
        /// Once at least one property exists, returns null for an index outside the list.
        /// </summary>
        public SgfAction getAction(int index)
        {
            if ((index < 0) || (index >= this.nodeActions.Length))
            {
                return null;
            }
            return this.nodeActions[index];
        }

        /// <summary>
        /// Returns the internal array itself, or null when no property was added.
        /// </summary>
        public SgfAction[] getActions()
        {
            return this.nodeActions;
        }
    }
}
