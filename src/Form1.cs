/*
 * Runs a maze game in a Windows Forms window. The start button reads the chosen level and a name,
 * reloads the maze from karta.txt, puts POC-man and three ghosts back on their spawn cells, and
 * starts the timer and the music. On each timer tick the time grows by the tick's length, POC-man
 * moves through Steg and may eat a point or a power-up, and then each ghost moves by its own
 * Pathing and is checked against his cell. Every move passes KollaFlytt, which handles walls, the
 * ghost door and teleport pads. A catch or the last eaten point ends the game in SpeletSlut, which
 * updates and saves the records held in scores.
 */
using ManagedBass;

namespace POC_man
{
    /// <summary>
    /// The game window. The maze is painted below the controls, one cell of cellStorlek pixels for
    /// each Map in karta, and the actors on top of it.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Side of a cell in pixels. Ruta and ClientSize scale with it, but the 12 and 7 pixel
        /// offsets in Form1_Paint only centre their shapes when it is 30.
        /// </summary>
        const int cellStorlek = 30;
        /// <summary>
        /// Pixel height kept free above the maze for the name box, level list, start button and
        /// info label, which end at y 56.
        /// </summary>
        const int kartaTopp = 60;
        // The character for each Karta value in the file, in the enum's order from Spawn to GhostDoor.
        const string tecken = "SG#. o<>^v-";
        /// <summary>
        /// Folder holding karta.txt, musik.wav and nedladdning2.png. It ends in a separator, so
        /// file names are appended directly.
        /// </summary>
        readonly string mapp = AppDomain.CurrentDomain.BaseDirectory + "Properties" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Indexed as karta[x][y], one list per column. LäsKarta replaces the whole object for each
        /// game, so eaten points and power-ups come back.
        /// </summary>
        internal List<List<Map>> karta;
        internal Entity pocman;
        /// <summary>
        /// Filled in the constructor in the order RandomGhost, SeekerGhost, PredictionGhost; the
        /// tests reach the seeker as ghosts[1].
        /// </summary>
        internal List<Entity> ghosts = new List<Entity>();
        // The timer's interval in milliseconds for Lätt, Medium and Svår.
        readonly int[] intervall = [250, 180, 120];
        // The music's tempo in percent for Lätt, Medium and Svår.
        readonly float[] tempo = [0, 25, 50];
        readonly SpeedySound musik;
        // How many ticks a power-up lasts.
        const int powerUpLängd = 30;
        /// <summary>
        /// Shown instead of every ghost's own sprite while a power-up lasts.
        /// </summary>
        readonly Image powerUpSprite;
        /// <summary>
        /// Null until the first start, so timer_Tick and VisaData rely on buttonStart_Click having
        /// run.
        /// </summary>
        internal POCScores scores;
        /// <summary>
        /// Stays EjVald until a level is chosen. intervall and tempo are indexed by (int)nivå, so
        /// only Lätt, Medium and Svår may reach them.
        /// </summary>
        Nivå nivå = Nivå.EjVald;
        /// <summary>
        /// Ticks of power-up left; at 0 ghosts chase POC-man and catch him.
        /// </summary>
        internal int powerUpTicks;
        /// <summary>
        /// True from a start until the game ends; only then does P pause and resume.
        /// </summary>
        bool spelPågår;

        public Form1()
        {
            InitializeComponent();
            Bass.Init();
            musik = new SpeedySound(mapp + "musik.wav", true);
            LäsKarta();
            // The first Spawn cell in column-by-column order; [0] throws if the map has none. It
            // is passed twice: as the start position and as the spawn that Respawn returns to.
            Point spawn = HittaCeller(Karta.Spawn)[0];
            pocman = new Entity(spawn, spawn, Direction.neutral, TypeEntity.POCMan, mapp);
            // One ghost of each kind, on the ghost spawn cells in the order they are found.
            List<Point> ghostSpawns = HittaCeller(Karta.GhostSpawn);
            TypeEntity[] typer = [TypeEntity.RandomGhost, TypeEntity.SeekerGhost, TypeEntity.PredictionGhost];
            // Needs at least three GhostSpawn cells; each ghost gets the one at its own index.
            for (int i = 0; i < typer.Length; i++)
            {
                ghosts.Add(new Entity(ghostSpawns[i], ghostSpawns[i], Direction.neutral, typer[i], mapp));
            }
            powerUpSprite = Image.FromFile(mapp + "nedladdning2.png");
            // For a 19 by 19 map this gives 570 by 60 + 570 = 630 pixels. The width comes from the
            // column count and the height from the first column's length.
            ClientSize = new Size(karta.Count * cellStorlek, kartaTopp + karta[0].Count * cellStorlek);
        }

        /// <summary>
        /// Reads karta.txt afresh, one character a cell and a line a row, as karta[x][y].
        /// </summary>
        void LäsKarta()
        {
            // The first line sets the number of columns, so every line must be at least as long as
            // it, or rader[y][x] throws.
            string[] rader = File.ReadAllLines(mapp + "karta.txt");
            karta = new List<List<Map>>();
            for (int x = 0; x < rader[0].Length; x++)
            {
                karta.Add(new List<Map>());
                for (int y = 0; y < rader.Length; y++)
                {
                    // A character not in tecken gives IndexOf -1, stored as (Karta)-1. No check in
                    // this class matches that value, so such a cell is drawn empty and can be
                    // walked on.
                    karta[x].Add(new Map((Karta)tecken.IndexOf(rader[y][x]), new Point(x, y)));
                }
            }
        }

        /// <summary>
        /// Scans every cell on each call, so the win check in timer_Tick makes a full pass per
        /// tick.
        /// </summary>
        List<Point> HittaCeller(Karta sort)
        {
            return karta.SelectMany(kolumn => kolumn).Where(cell => cell.Karta == sort).Select(cell => cell.Point).ToList();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen; the items Lätt, Medium and Svår at 0, 1
            // and 2 cast straight to Nivå.
            nivå = comboBoxNivå.SelectedIndex < 0 ? Nivå.EjVald : (Nivå)comboBoxNivå.SelectedIndex;
            if (nivå == Nivå.EjVald)
            {
                labelInfo.Text = "Välj en nivå först.";
                return;
            }
            scores = new POCScores(textBoxNamn.Text).ResetaEngångsVariabler();
            // Reloaded before the actors are put back, so points eaten in the last game return.
            LäsKarta();
            pocman.Respawn();
            foreach (Entity ghost in ghosts)
            {
                ghost.Respawn();
            }
            powerUpTicks = 0;
            // For example Medium, index 1, gives a 180 ms tick and music 25 percent faster.
            timer.Interval = intervall[(int)nivå];
            musik.SetSpeed(tempo[(int)nivå]);
            musik.Stop();
            musik.Play();
            spelPågår = true;
            timer.Start();
            VisaData("");
            Invalidate();
        }

        internal void timer_Tick(object sender, EventArgs e)
        {
            // The time grows before anything moves: each Lätt tick adds 0.25 s, so a win on the
            // second tick records 0.5 s.
            scores.ÄndraDataTid(nivå, timer.Interval / 1000.0);
            Steg(pocman);
            // Read after POC-man's step; changing this Map object changes karta itself.
            Map cell = karta[pocman.position.X][pocman.position.Y];
            if (cell.Karta == Karta.Poäng)
            {
                scores.ÄndraDataScore(nivå, 1);
                cell.Karta = Karta.Tom;
            }
            else if (cell.Karta == Karta.Powerup)
            {
                cell.Karta = Karta.Tom;
                // Eating another power-up resets the count to the full length rather than adding
                // to what is left.
                powerUpTicks = powerUpLängd;
            }

            // Read after eating, so the tick a power-up is eaten already counts. With the
            // decrement below, it lasts 30 ticks, from 30 down to 1.
            bool powerUpMode = powerUpTicks > 0;
            bool fångad = false;
            foreach (Entity ghost in ghosts)
            {
                ghost.sprite = powerUpMode ? powerUpSprite : ghost.normalSprite;
                // Each ghost moves after POC-man and is compared with his new cell right after its
                // own step.
                Steg(ghost.Pathing(karta, pocman, powerUpMode));
                if (ghost.position == pocman.position)
                {
                    if (powerUpMode)
                    {
                        ghost.Respawn();
                    }
                    else
                    {
                        // The remaining ghosts still move; the game ends after the loop.
                        fångad = true;
                    }
                }
            }
            if (powerUpMode)
            {
                powerUpTicks--;
            }

            // A catch beats a cleared map in the same tick. Only points count toward a win, so
            // power-ups left on the map don't block it.
            if (fångad)
            {
                SpeletSlut(false);
            }
            else if (HittaCeller(Karta.Poäng).Count == 0)
            {
                SpeletSlut(true);
            }
            else
            {
                VisaData("");
            }
            Invalidate();
        }

        /// <summary>
        /// Stops the game, keeps a beaten record score and, on a win, a better time, and saves them
        /// for a named player.
        /// </summary>
        void SpeletSlut(bool vunnit)
        {
            timer.Stop();
            musik.Stop();
            spelPågår = false;
            // The record only rises; an equal score keeps the old one.
            if (scores.HittaDataScore(nivå) > scores.HittaDataHighScore(nivå))
            {
                scores.BestämDataHighScore(nivå, scores.HittaDataScore(nivå));
            }
            // A best time of 0 or less counts as none, so the first win sets it. A later win must
            // be strictly faster: 0.75 s doesn't replace 0.5 s.
            if (vunnit && (scores.HittaDataHighTid(nivå) <= 0 || scores.HittaDataTid(nivå) < scores.HittaDataHighTid(nivå)))
            {
                scores.BestämDataBästaTid(nivå, scores.HittaDataTid(nivå));
            }
            // An empty name plays without saving.
            if (scores.namn != "")
            {
                scores.Spara();
            }
            VisaData(vunnit ? "Du vann!" : "Du förlorade!");
        }

        void VisaData(string meddelande)
        {
            labelInfo.Text = $"Poäng: {scores.HittaDataScore(nivå)}   Tid: {scores.HittaDataTid(nivå)} s   Rekord: {scores.HittaDataHighScore(nivå)}   Bästa tid: {scores.HittaDataHighTid(nivå)} s   {meddelande}";
        }

        /// <summary>
        /// The one move check for every actor, for the cell it steps to next.
        /// </summary>
        MoveAction KollaFlytt(Entity entity, Point nästa)
        {
            // The column's length is read only once X is known to be in range. Y is checked
            // against that column rather than the column count, so a map that is wider than it is
            // tall still works.
            if (nästa.X < 0 || nästa.Y < 0 || nästa.X >= karta.Count || nästa.Y >= karta[nästa.X].Count)
            {
                // Stepping off the map is only allowed from a teleport pad, and then the actor
                // teleports from where it stands without moving first.
                return ÄrTeleport(karta[entity.position.X][entity.position.Y].Karta) ? MoveAction.TeleportNow : MoveAction.False;
            }
            Karta sort = karta[nästa.X][nästa.Y].Karta;
            // Ghosts may pass the ghost door; only POC-man is stopped by it.
            if (sort == Karta.Vägg || (sort == Karta.GhostDoor && entity.type == TypeEntity.POCMan))
            {
                return MoveAction.False;
            }
            // Stepping onto a pad moves the actor onto it and teleports it in the same tick.
            return ÄrTeleport(sort) ? MoveAction.Teleport : MoveAction.True;
        }

        void Steg(Entity entity)
        {
            // Neutral stands still, also on a teleport pad.
            if (entity.direction == Direction.neutral)
            {
                return;
            }
            // Flytta only supplies the next cell here. The old position is put back because
            // KollaFlytt judges pads by the cell the actor stands on, and a refused move must
            // leave the actor in place.
            Point förra = entity.position;
            Point nästa = entity.Flytta().position;
            entity.position = förra;
            // MoveAction.False matches no case, so the actor stays where it was.
            switch (KollaFlytt(entity, nästa))
            {
                case MoveAction.True:
                    entity.position = nästa;
                    break;
                case MoveAction.Teleport:
                    entity.position = nästa;
                    entity.Teleportera(karta);
                    break;
                case MoveAction.TeleportNow:
                    entity.Teleportera(karta);
                    break;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Runs before the focused control sees the key, so the text box and level list don't
            // get the arrows; unhandled keys go on to the base class. keyData carries modifier
            // bits too, so Shift+P or Ctrl+Left match no case in Tangent.
            return Tangent(keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The arrow keys turn POC-man whichever control has the focus, and P pauses and resumes a
        /// game.
        /// </summary>
        internal bool Tangent(Keys tangent)
        {
            // Outside a game P falls through, matches no direction and is passed on, so it can
            // still be typed in the name box.
            if (tangent == Keys.P && spelPågår)
            {
                // timer.Enabled is the pause state: a stopped timer in a running game means
                // paused.
                if (timer.Enabled)
                {
                    timer.Stop();
                    musik.Pause();
                }
                else
                {
                    timer.Start();
                    musik.Play();
                }
                return true;
            }
            Direction? riktning = tangent switch
            {
                Keys.Left => Direction.left,
                Keys.Right => Direction.right,
                Keys.Up => Direction.up,
                Keys.Down => Direction.down,
                _ => null
            };
            if (riktning == null)
            {
                return false;
            }
            // Arrows set the direction even when no game runs; it takes effect on the next tick.
            pocman.direction = riktning.Value;
            return true;
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The music stream is freed before Bass itself.
            musik.Free();
            Bass.Free();
            // Writes the log last, after everything that adds to it.
            Log.writeToFile();
        }

        static bool ÄrTeleport(Karta sort)
        {
            // Relies on the four teleport values being consecutive in Karta, from TeleportLeft to
            // TeleportDown.
            return sort >= Karta.TeleportLeft && sort <= Karta.TeleportDown;
        }

        Rectangle Ruta(Point cell)
        {
            // For example, cell (9, 15) gives the square at x 270, y 60 + 450 = 510, 30 pixels a
            // side.
            return new Rectangle(cell.X * cellStorlek, kartaTopp + cell.Y * cellStorlek, cellStorlek, cellStorlek);
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            // Advances animated sprites that are being animated, so each repaint shows their
            // current frame.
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
                    // A 6-pixel dot at offset 12 is centred in the 30-pixel cell, as is the
                    // 16-pixel power-up at offset 7.
                    e.Graphics.FillEllipse(Brushes.White, ruta.X + 12, ruta.Y + 12, 6, 6);
                }
                else if (cell.Karta == Karta.Powerup)
                {
                    e.Graphics.FillEllipse(Brushes.White, ruta.X + 7, ruta.Y + 7, 16, 16);
                }
                else if (cell.Karta == Karta.GhostDoor)
                {
                    // The ghost door is a 6-pixel bar across the middle of its cell.
                    e.Graphics.FillRectangle(Brushes.Pink, ruta.X, ruta.Y + 12, ruta.Width, 6);
                }
                else if (ÄrTeleport(cell.Karta))
                {
                    // Empty, spawn and other cells draw nothing and show the black background.
                    e.Graphics.FillRectangle(Brushes.DarkViolet, ruta);
                }
            }

            // POC-man is drawn before the ghosts, so a ghost on his cell covers him.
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
