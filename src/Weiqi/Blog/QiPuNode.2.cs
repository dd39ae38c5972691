using Weiqi.Info;

namespace Weiqi.Blog
{
    /// <summary>
    /// no_value is 0, the default for an unset node type.
    /// </summary>
    public enum QiPuNodeType : sbyte
    {
        no_value = 0,
        game_rule = 1,
        game_operation = 2,
        explain = 3,
        explain_stone = 4
    }

    public delegate void SelectQiPu(GameRecord gr);
}
