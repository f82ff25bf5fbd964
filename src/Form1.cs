namespace POC_man
{
    /// <summary>
    /// The game window. The maze is painted below the controls, one cell of cellStorlek pixels for
    /// each Map in karta, and the actors on top of it.
    /// </summary>
    public partial class Form1 : Form
    {
        const int cellStorlek = 30;
        const int kartaTopp = 60;
        // The character for each Karta value in the file, in the enum's order from Spawn to GhostDoor.
        const string tecken = "SG#. o<>^v-";
        readonly string mapp = AppDomain.CurrentDomain.BaseDirectory + "Properties" + Path.DirectorySeparatorChar;
        internal List<List<Map>> karta;
        internal Entity pocman;
        internal List<Entity> ghosts = new List<Entity>();

        public Form1()
        {
            InitializeComponent();
            LäsKarta();
            Point spawn = HittaCeller(Karta.Spawn)[0];
            pocman = new Entity(spawn, spawn, Direction.neutral, TypeEntity.POCMan, mapp);
            // One ghost of each kind, on the ghost spawn cells in the order they are found.
            List<Point> ghostSpawns = HittaCeller(Karta.GhostSpawn);
            TypeEntity[] typer = [TypeEntity.RandomGhost, TypeEntity.SeekerGhost, TypeEntity.PredictionGhost];
            for (int i = 0; i < typer.Length; i++)
            {
                ghosts.Add(new Entity(ghostSpawns[i], ghostSpawns[i], Direction.neutral, typer[i], mapp));
            }
            ClientSize = new Size(karta.Count * cellStorlek, kartaTopp + karta.Count * cellStorlek);
        }

        /// <summary>
        /// Reads karta.txt afresh, one character a cell and a line a row, as karta[x][y].
        /// </summary>
        void LäsKarta()
        {
            string[] rader = File.ReadAllLines(mapp + "karta.txt");
            karta = new List<List<Map>>();
            for (int x = 0; x < rader[0].Length; x++)
            {
                karta.Add(new List<Map>());
                for (int y = 0; y < rader.Length; y++)
                {
                    karta[x].Add(new Map((Karta)tecken.IndexOf(rader[y][x]), new Point(x, y)));
                }
            }
        }

        List<Point> HittaCeller(Karta sort)
        {
            return karta.SelectMany(kolumn => kolumn).Where(cell => cell.Karta == sort).Select(cell => cell.Point).ToList();
        }

        static bool ÄrTeleport(Karta sort)
        {
            return sort >= Karta.TeleportLeft && sort <= Karta.TeleportDown;
        }

        Rectangle Ruta(Point cell)
        {
            return new Rectangle(cell.X * cellStorlek, kartaTopp + cell.Y * cellStorlek, cellStorlek, cellStorlek);
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            ImageAnimator.UpdateFrames();
            foreach (Map cell in karta.SelectMany(kolumn => kolumn))
            {
                Rectangle ruta = Ruta(cell.Point);
                if (cell.Karta == Karta.Vägg)
                {
                    e.Graphics.FillRectangle(Brushes.MediumBlue, ruta);
                }
                else if (cell.Karta == Karta.Poäng)
                {
                    e.Graphics.FillEllipse(Brushes.White, ruta.X + 12, ruta.Y + 12, 6, 6);
                }
                else if (cell.Karta == Karta.Powerup)
                {
                    e.Graphics.FillEllipse(Brushes.White, ruta.X + 7, ruta.Y + 7, 16, 16);
                }
                else if (cell.Karta == Karta.GhostDoor)
                {
                    e.Graphics.FillRectangle(Brushes.Pink, ruta.X, ruta.Y + 12, ruta.Width, 6);
                }
                else if (ÄrTeleport(cell.Karta))
                {
                    e.Graphics.FillRectangle(Brushes.DarkViolet, ruta);
                }
            }

            pocman.BestämGraphicsPointsPocMan(Ruta(pocman.position).Location, new Size(cellStorlek, cellStorlek));
            e.Graphics.DrawImage(pocman.sprite, pocman.graphicsPoints);
            foreach (Entity ghost in ghosts)
            {
                ghost.BestämGraphicsPointsGhosts(Ruta(ghost.position).Location, new Size(cellStorlek, cellStorlek));
                e.Graphics.DrawImage(ghost.sprite, ghost.graphicsPoints);
            }
        }
    }
}
