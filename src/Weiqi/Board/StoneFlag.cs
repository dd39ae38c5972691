/*
 * Defines sbyte-backed marks for board points. StoneFlag keeps stone states, territory marks and
 * letter or symbol labels in separate numeric bands, and WeiQiType and StoneTmpFlag each list a
 * few plain values starting from 0.
 */
namespace Weiqi.Board
{
    public enum WeiQiType : sbyte
    {
        Wuzi, Goe, Yuan1, Yuan2, Yuan12
    }

    /// <summary>
    /// 棋子标记
    /// </summary>
    public enum StoneFlag : sbyte
    {
        /// <summary>
        /// NoUse is 110, above every other StoneFlag value (the next highest is 107), and still
        /// within sbyte's maximum of 127.
        /// </summary>
        NoUse = 110,
        Normal = 0,//正常棋子,必须为0
        Final,//最终确认棋子
        NoNumber,//不标记编号的棋子
        Ref,//参考棋子
        Tmp, Noop, Dead,//死棋
        /// <summary>
        /// The values 7 and 8 are skipped: black marks take the odd values 9 to 17 and white marks
        /// the even values 10 to 18.
        /// </summary>
        BLACK_EMPTY = 9, WHITE_EMPTY,//标记可占领的区域
        BLACK_EMPTY_UNKNOWN_1, WHITE_EMPTY_UNKNOWN_1,
        BLACK_EMPTY_UNKNOWN_2, WHITE_EMPTY_UNKNOWN_2,
        BLACK_EMPTY_UNKNOWN_3, WHITE_EMPTY_UNKNOWN_3,
        BLACK_EMPTY_UNKNOWN_4, WHITE_EMPTY_UNKNOWN_4,
        /// <summary>
        /// Upper-case labels run from 40 to 65 and lower-case labels from 70 to 95, so the two
        /// letter bands don't overlap.
        /// </summary>
        FLAG_A = 40, FLAG_B, FLAG_C, FLAG_D, FLAG_E, FLAG_F, FLAG_G, FLAG_H,
        FLAG_I, FLAG_J, FLAG_K, FLAG_L, FLAG_M, FLAG_N, FLAG_O, FLAG_P,
        FLAG_Q, FLAG_R, FLAG_S, FLAG_T, FLAG_U, FLAG_V, FLAG_W, FLAG_X, FLAG_Y, FLAG_Z,
        FLAG_a = 70, FLAG_b, FLAG_c, FLAG_d, FLAG_e, FLAG_f, FLAG_g, FLAG_h,
        FLAG_i, FLAG_j, FLAG_k, FLAG_l, FLAG_m, FLAG_n, FLAG_o, FLAG_p,
        FLAG_q, FLAG_r, FLAG_s, FLAG_t, FLAG_u, FLAG_v, FLAG_w, FLAG_x, FLAG_y, FLAG_z,
        FLAG_SP1 = 100,// ⊕
        FLAG_SP2,// △
        FLAG_SP3,// ×
        FLAG_SP4 ,// ⊙
        FLAG_SP5,// ☆
        FLAG_CR = 105, // 圆圈
        FLAG_TR , // 三角
        FLAG_SQ, // 方块
    }
    public enum StoneTmpFlag : sbyte
    {
        BlackEmpty, WhiteEmpty, Dead,
    }

}
