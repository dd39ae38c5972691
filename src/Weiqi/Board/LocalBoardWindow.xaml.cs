/*
 * A window that hosts a board control for looking back at earlier play. Copying another board's
 * state into it lets the user replay. Closing the board only hides the window, and the language
 * setting is passed down to the board.
 */
using System.Windows;
using MyLang;

namespace Weiqi.Board
{
    /// <summary>
    /// 本地棋盘窗口
    /// </summary>
    public partial class LocalBoardWindow : Window, LangStrSpec
    {
        private LangStr lang;

        public LocalBoardWindow()
        {
            InitializeComponent();
            // Hiding instead of closing keeps the window object alive, so it can be shown again.
            _board.close = new CloseLocalBoard(this.Hide);//窗口关闭的同时，关闭棋盘
        }

        /// <summary>
        /// 拷贝一个棋盘，去观看先前的情况
        /// </summary>
        /// <param name="board"></param>
        public void CopyBoard(BoardGui2 board)
        {
            // The copy goes into the innermost of three nested _board members.
            this._board._board._board.Copy(board);
        }

        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;
            this._board.LangStrSet(lang);
        }
    }
}
