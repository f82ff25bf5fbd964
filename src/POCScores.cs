/*
 * Loads and saves one player's records in scores.csv, a semicolon-separated file with one row per
 * name. Each row holds the name, then best time and best score for Lätt, Medium and Svår in that
 * order. The constructor finds the row by name, or creates one and saves it at once, and keeps the
 * row index in indIList for Spara. Between saves, the three POCData objects hold the stored bests
 * and the current run. The Ändra, Bestäm and Hitta methods change or read these by Nivå.
 */
namespace POC_man
{
    public class POCScores
    {
        public string namn;
        public POCData lätt;
        public POCData medium;
        public POCData svår;
        int indIList;
        readonly string csvFile = AppDomain.CurrentDomain.BaseDirectory + @"Properties\/scores.csv";
        public POCScores(string namn)
        {
            // An empty name never touches the file: it yields zeroed records with indIList set to
            // -1.
            if (namn == "")
            {
                this.namn = "";
                lätt = new POCData(0, 0);
                medium = new POCData(0, 0);
                svår = new POCData(0, 0);
                indIList = -1;
                return;
            }
            this.namn = namn;

            // Each line is split on ';' into its seven fields.
            var lines = File.ReadAllLines(csvFile).Select(line => new List<string>(line.Split(";"))).ToList();
            indIList = HittaNamn(namn, lines);
            if (indIList == -1)
            {
                //Ny plats
                lines.Add([namn, "-1", "-1", "-1", "-1", "-1", "-1"]);
                indIList = lines.Count() - 1;

                lätt = new POCData(0, 0);
                medium = new POCData(0, 0);
                svår = new POCData(0, 0);

                this.Spara();
            }
            else
            {
                // Fields 1 and 2, 3 and 4, 5 and 6 are best time and best score per level. They
                // are parsed with the current culture, the same culture ToString uses in Spara.
                lätt = new POCData(double.Parse(lines[indIList][1]), int.Parse(lines[indIList][2]));
                medium = new POCData(double.Parse(lines[indIList][3]), int.Parse(lines[indIList][4]));
                svår = new POCData(double.Parse(lines[indIList][5]), int.Parse(lines[indIList][6]));
            }
        }

        /// <summary>
        /// Clears only the current-run time and score; the stored bests stay.
        /// </summary>
        public POCScores ResetaEngångsVariabler()
        {
            lätt.tid = 0;
            lätt.score = 0;

            medium.tid = 0;
            medium.score = 0;

            svår.tid = 0;
            svår.score = 0;
            return this;
        }
        /// <summary>
        /// Ändra methods add to a value and Bestäm methods overwrite it. EjVald matches no branch,
        /// so nothing changes.
        /// </summary>
        public POCScores ÄndraDataTid(Nivå nivå, double ändraMed)
        {
            if (nivå == Nivå.Lätt)
            {
                lätt.tid += ändraMed;
            }
            else if (nivå == Nivå.Medium)
            {
                medium.tid += ändraMed;
            }
            else if (nivå == Nivå.Svår)
            {
                svår.tid += ändraMed;
            }
            return this;
        }
        public POCScores BestämDataTid(Nivå nivå, double ändraMed)
        {
            if (nivå == Nivå.Lätt)
            {
                lätt.tid = ändraMed;
            }
            else if (nivå == Nivå.Medium)
            {
                medium.tid = ändraMed;
            }
            else if (nivå == Nivå.Svår)
            {
                svår.tid = ändraMed;
            }
            return this;
        }
        public POCScores ÄndraDataScore(Nivå nivå, int ändraMed)
        {
            if (nivå == Nivå.Lätt)
            {
                lätt.score += ändraMed;
            }
            else if (nivå == Nivå.Medium)
            {
                medium.score += ändraMed;
            }
            else if (nivå == Nivå.Svår)
            {
                svår.score += ändraMed;
            }
            return this;
        }
        /// <summary>
        /// Hitta methods return -1 for EjVald.
        /// </summary>
        public double HittaDataTid(Nivå nivå)
        {
            if (nivå == Nivå.Lätt)
            {
                return lätt.tid;
            }
            else if (nivå == Nivå.Medium)
            {
                return medium.tid;
            }
            else if (nivå == Nivå.Svår)
            {
                return svår.tid;
            }
            return -1;
        }
        public int HittaDataScore(Nivå nivå)
        {
            if (nivå == Nivå.Lätt)
            {
                return lätt.score;
            }
            else if (nivå == Nivå.Medium)
            {
                return medium.score;
            }
            else if (nivå == Nivå.Svår)
            {
                return svår.score;
            }
            return -1;
        }
        public int HittaDataHighScore(Nivå nivå)
        {
            if (nivå == Nivå.Lätt)
            {
                return lätt.highScoreScore;
            }
            else if (nivå == Nivå.Medium)
            {
                return medium.highScoreScore;
            }
            else if (nivå == Nivå.Svår)
            {
                return svår.highScoreScore;
            }
            return -1;
        }

        public POCScores BestämDataHighScore(Nivå nivå, int nyttRekord)
        {
            if (nivå == Nivå.Lätt)
            {
                lätt.highScoreScore = nyttRekord;
            }
            else if (nivå == Nivå.Medium)
            {
                medium.highScoreScore = nyttRekord;
            }
            else if (nivå == Nivå.Svår)
            {
                svår.highScoreScore = nyttRekord;
            }
            return this;
        }

        public POCScores BestämDataBästaTid(Nivå nivå, double nyttRekord)
        {
            if (nivå == Nivå.Lätt)
            {
                lätt.highScoreTid = nyttRekord;
            }
            else if (nivå == Nivå.Medium)
            {
                medium.highScoreTid = nyttRekord;
            }
            else if (nivå == Nivå.Svår)
            {
                svår.highScoreTid = nyttRekord;
            }
            return this;
        }
        public double HittaDataHighTid(Nivå nivå)
        {
            if (nivå == Nivå.Lätt)
            {
                return lätt.highScoreTid;
            }
            else if (nivå == Nivå.Medium)
            {
                return medium.highScoreTid;
            }
            else if (nivå == Nivå.Svår)
            {
                return svår.highScoreTid;
            }
            return -1;
        }

        /// <summary>
        /// Returns the first row whose name field equals namn exactly, case included, or -1 if
        /// there is none.
        /// </summary>
        public int HittaNamn(string namn, List<List<string>> lines)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i][0] == namn)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Re-reads the file, replaces or appends this player's row, and rewrites the whole file.
        /// Fields are joined with ';' and every row, the last included, ends with
        /// Environment.NewLine. Requires indIList to be between 0 and the file's row count.
        /// </summary>
        public void Spara()
        {
            string[] lista = [
                namn,
                lätt.highScoreTid.ToString(),
                lätt.highScoreScore.ToString(),
                medium.highScoreTid.ToString(),
                medium.highScoreScore.ToString(),
                svår.highScoreTid.ToString(),
                svår.highScoreScore.ToString()
                ];

            var lines = File.ReadAllLines(csvFile).Select(line => new List<string>(line.Split(";"))).ToList();
            // indIList equals the row count only for a row the constructor created that is not yet
            // in the file.
            if (indIList == lines.Count())
            {
                lines.Add([.. lista]);
            }
            else
            {
                lines[indIList] = [.. lista];
            }

            string text = "";
            foreach (var rad in lines)
            {
                for (int i = 0; i < rad.Count; i++)
                {
                    if (i == 0)
                    {
                        text += rad[i];
                    }
                    else
                    {
                        text += ';' + rad[i];
                    }
                }
                text += Environment.NewLine;
            }
            File.WriteAllText(csvFile, text);
        }
    }
}
