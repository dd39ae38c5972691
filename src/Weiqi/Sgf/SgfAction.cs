/*
 * Models one SGF property: a name kept as flag and the list of its bracketed values, filled by
 * SgfParse.parseActions through setFlag and add.
 */
namespace Weiqi.Sgf
{
    using System;

    public class SgfAction
    {
        private string flag;
        private SgfSubAction[] subActions = null;

        /// <summary>
        /// Grows the array by one slot per call, copying the existing entries each time.
        /// </summary>
        public void add(SgfSubAction subAction)
        {
            if (this.subActions == null)
            {
                this.subActions = new SgfSubAction[1];
            }
            else
            {
                Array.Resize<SgfSubAction>(ref this.subActions, this.subActions.Length + 1);
            }
            this.subActions[this.subActions.Length - 1] = subAction;
        }

        public string getFlag()
        {
            return this.flag;
        }

        /// <summary>
        /// Returns the value texts in the order added, or null when the property has no values.
        /// </summary>
        public string[] getParams()
        {
            if (this.subActions == null)
            {
                return null;
            }
            string[] strArray = new string[this.subActions.Length];
            for (int i = 0; i < this.subActions.Length; i++)
            {
                strArray[i] = this.subActions[i].content;
            }
            return strArray;
        }

        public void setFlag(string str)
        {
            this.flag = str;
        }
    }
}
