/*
 * Shows an analysis summary in WPF. LangStrSet fills four caption labels from a LangStr, and
 * setting Data writes four numbers from an AnalysisReport into the matching value labels. The two
 * calls touch separate labels, so either can come first.
 */
using System.Windows.Controls;
using System.Security.Cryptography;
using MyLang;

namespace Weiqi.Board.Analysis
{
    public partial class AnalysisReportControl : UserControl, LangStrSpec
    {
        private LangStr lang;

        public AnalysisReportControl()
        {
            InitializeComponent();
        }

        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;
            blackArea.Content = lang.Analysis_Black_Area;
            whiteArea.Content = lang.Analysis_White_Area;
            blackPotential.Content = lang.Analysis_Black_P;
            whitePotential.Content = lang.Analysis_White_P;
        }

        /// <summary>
        /// Data is write-only, so the report that was shown cannot be read back from this property.
        /// </summary>
        public AnalysisReport Data { set {
            blackAreaData.Content = "" + value.BlackArea;
            whiteAreaData.Content = "" + value.WhiteArea;
            blackPotentialData.Content = "" + value.BlackPotential;
            whitePotentialData.Content = "" + value.WhitePotential;
        } }
    }
}
