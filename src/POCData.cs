/*
 * Records for one difficulty level: score and time of the current run, plus the stored best time
 * and best score.
 */
namespace POC_man
{
    public class POCData
    {
        public int score;
        public double tid;
        public double highScoreTid;
        public int highScoreScore;
        public POCData(double highScoreTid, int highScoreScore)
        {
            this.highScoreScore = highScoreScore;
            this.highScoreTid = highScoreTid;
        }
    }
}
