/*
 * Checks LangStr: its texts follow Lang, an unset Lang gives the Chinese texts, and UserNotExist_1
 * puts its one argument into the sentence of the current language.
 */
using MyLang;
using Xunit;

namespace galsato.Tests
{
    public class LangStrTests
    {
        [Fact]
        public void SwitchingLangSwitchesTheTextsAndAnUnsetLangIsChinese()
        {
            LangStr lang = new LangStr();
            Assert.Equal("登录", lang.Menu_Net_Login);
            Assert.Equal("用户 bob 不存在", lang.UserNotExist_1("bob"));

            lang.Lang = Language.english;
            Assert.Equal("Log in", lang.Menu_Net_Login);
            Assert.Equal("User bob does not exist", lang.UserNotExist_1("bob"));

            lang.Lang = Language.chinese_simple;
            Assert.Equal("登录", lang.Menu_Net_Login);
        }
    }
}
