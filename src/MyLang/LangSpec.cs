/*
 * Lists the supported UI languages and the interface through which components receive a LangStr to
 * relabel themselves.
 */
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;

namespace MyLang
{
    public enum Language : sbyte
    {
        english = 1,
        japanese = 2,
        korea = 3,
        chinese_simple = 4,      
        chinese_traditional = 5
    }
    public interface LangStrSpec
    {
        void LangStrSet(LangStr lang);
    }
}
