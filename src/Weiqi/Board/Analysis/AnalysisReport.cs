/*
 * Holds four integer counts, an area and a potential for each of black and white, which
 * BoardGui2.Report returns from its analysis board; the properties are plain get/set with no
 * checks.
 */
namespace Weiqi.Board.Analysis
{
    public class AnalysisReport
    {
        int blackPotential;

        public int BlackPotential
        {
            get { return blackPotential; }
            set { blackPotential = value; }
        }
        int blackArea;

        public int BlackArea
        {
            get { return blackArea; }
            set { blackArea = value; }
        }
        int whitePotential;

        public int WhitePotential
        {
            get { return whitePotential; }
            set { whitePotential = value; }
        }
        int whiteArea;

        public int WhiteArea
        {
            get { return whiteArea; }
            set { whiteArea = value; }
        }
    
    }
}
