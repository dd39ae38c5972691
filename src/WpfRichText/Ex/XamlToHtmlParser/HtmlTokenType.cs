/*
 * Kinds of HTML tokens, with EOF marking the end of input.
 */
namespace WpfRichText.Ex.XamlToHtmlParser
{
    enum HtmlTokenType
    {
        OpeningTagStart, ClosingTagStart,
        TagEnd, EmptyTagEnd, EqualSign,
        Name, Atom, Text, Comment, EOF
    }

}
