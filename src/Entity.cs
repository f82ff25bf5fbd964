/*
 * Represents one game character, POC-man or a ghost, with its grid position, spawn point, heading
 * and sprite. Each Flytta call moves it one cell along its heading. Pathing only picks the
 * heading: random ghosts, and every ghost in power-up mode, choose at random; seeker ghosts follow
 * an A* path to the target; prediction ghosts aim at where the target will be up to three cells
 * ahead. Teleportera jumps to the matching teleport cell, and the BestämGraphicsPoints methods
 * fill rectangle and three of its corners for drawing.
 */
namespace POC_man
{
    public class Entity
    {
        /// <summary>
        /// Grid coordinates: X indexes the outer list of the map and Y the inner one, and up means
        /// Y minus 1.
        /// </summary>
        public Point position;
        public Point spawn;
        public Direction direction;
        public TypeEntity type;
        public Image sprite;
        public Image normalSprite;
        public Rectangle rectangle;
        /// <summary>
        /// Three corners of rectangle, set by the BestämGraphicsPoints methods. Their order changes
        /// with the heading.
        /// </summary>
        public Point[] graphicsPoints = new Point[3];
        /// <summary>
        /// AStarPathfinder has no fields, so this instance carries nothing from one call to the
        /// next.
        /// </summary>
        AStarPathfinder pathfinder = new AStarPathfinder();

        public Entity(Point position, Point spawn, Direction direction, TypeEntity type, string graphicsPath)
        {
            this.position = position;
            this.spawn = spawn;
            this.direction = direction;
            this.type = type;

            // The sprite file is chosen by type. The last file is used only for a type value
            // outside the four named kinds.
            if (type == TypeEntity.POCMan)
            {
                sprite = Image.FromFile($"{graphicsPath}pocman.gif");
            }
            else if (type == TypeEntity.RandomGhost)
            {
                sprite = Image.FromFile($"{graphicsPath}random.gif");
            }
            else if (type == TypeEntity.SeekerGhost)
            {
                sprite = Image.FromFile($"{graphicsPath}seeking.gif");
            }
            else if (type == TypeEntity.PredictionGhost)
            {
                sprite = Image.FromFile($"{graphicsPath}chase.gif");
            }
            else
            {
                sprite = Image.FromFile($"{graphicsPath}nedladdning2.png");
            }

            normalSprite = sprite;

            // Animated GIFs are registered with ImageAnimator. Their frames advance through
            // ImageAnimator.UpdateFrames, and the handler passed here is empty.
            if (ImageAnimator.CanAnimate(sprite))
            {
                ImageAnimator.Animate(sprite, new EventHandler(EventHandelGifAnimate));
            }
        }

        public void EventHandelGifAnimate(object sender, EventArgs e) {  }

        /// <summary>
        /// Sets rectangle to the cell box and lists three of its corners by heading. Left gives the
        /// plain order: upper-left, upper-right, lower-left. Right gives the same corners turned a
        /// half turn, up and neutral a quarter turn clockwise, and down a quarter turn
        /// counterclockwise. For example, toppLeft (10,20) with size 30x30 facing right gives
        /// (40,50), (10,50), (40,20).
        /// </summary>
        public Entity BestämGraphicsPointsPocMan(Point toppLeft, Size size)
        {
            rectangle = new Rectangle(toppLeft, size);
            if (direction == Direction.up || direction == Direction.neutral)
            {
                graphicsPoints = [new Point(toppLeft.X + size.Width, toppLeft.Y), new Point(toppLeft.X + size.Width, toppLeft.Y + size.Height), toppLeft];
            }
            else if (direction == Direction.right)
            {
                graphicsPoints = [new Point(toppLeft.X + size.Width, toppLeft.Y + size.Height), new Point(toppLeft.X, toppLeft.Y + size.Height), new Point(toppLeft.X + size.Width, toppLeft.Y)];
            }
            else if (direction == Direction.left)
            {
                graphicsPoints = [toppLeft, new Point(toppLeft.X + size.Width, toppLeft.Y), new Point(toppLeft.X, toppLeft.Y + size.Height)];
            }
            else if (direction == Direction.down)
            {
                graphicsPoints = [new Point(toppLeft.X, toppLeft.Y + size.Height), toppLeft, new Point(toppLeft.X + size.Width, toppLeft.Y + size.Height)];
            }
            return this;
        }
        public Entity BestämGraphicsPointsGhosts(Point toppLeft, Size size)
        {
            rectangle = new Rectangle(toppLeft, size);
            // Point is a struct, so this shift leaves rectangle at the original corner. Only the
            // points move down, by a tenth of the height with integer division: a height of 25
            // gives 2 pixels.
            toppLeft.Y += size.Height / 10;
            graphicsPoints = [toppLeft, new Point(toppLeft.X + size.Width, toppLeft.Y), new Point(toppLeft.X, toppLeft.Y + size.Height)];
            return this;
        }
        public Entity Flytta()
        {
            Log.addLog("Flytta");
            int x = 0;
            int y = 0;
            // Neutral leaves x and y at 0, so the entity stays where it is. Flytta itself checks
            // no walls or grid bounds.
            if (direction == Direction.up)
            {
                y--;
            }
            else if (direction == Direction.down)
            {
                y++;
            }
            else if (direction == Direction.right)
            {
                x++;
            }
            else if (direction == Direction.left)
            {
                x--;
            }

            position.X += x;
            position.Y += y;
            return this;
        }
        public Entity Respawn()
        {
            Log.addLog("Respawn");
            // Point is a struct, so position gets a copy of spawn, and later moves leave spawn
            // unchanged.
            position = spawn;
            return this;
        }

        public Entity Teleportera(List<List<Map>> karta)
        {
            Log.addLog("Teleportera");

            // Requires position to lie inside karta. The teleport kind is read once, before any
            // coordinate changes.
            Map block = karta[position.X][position.Y];
            // A left teleport scans its row (same Y) from the highest X down and lands on the
            // largest X holding TeleportRight. A right teleport scans up from 0 to the smallest X
            // holding TeleportLeft. If no partner is found, the position is unchanged.
            if (block.Karta == Karta.TeleportLeft)
            {
                for (int i = karta.Count - 1; i >= 0; i--)
                {
                    if (karta[i][position.Y].Karta == Karta.TeleportRight)
                    {
                        position.X = i;
                        break;
                    }
                }
            }
            else if (block.Karta == Karta.TeleportRight)
            {
                for (int i = 0; i < karta.Count; i++)
                {
                    if (karta[i][position.Y].Karta == Karta.TeleportLeft)
                    {
                        position.X = i;
                        break;
                    }
                }
            }
            else if (block.Karta == Karta.TeleportUp)
            {
                // Scans the entity's column from the highest Y down and lands on the largest Y
                // holding TeleportDown.
                for (int i = karta[position.X].Count - 1; i >= 0; i--)
                {
                    if (karta[position.X][i].Karta == Karta.TeleportDown)
                    {
                        position.Y = i;
                        break;
                    }
                }
            }
            // block was read before the jump, so after an up teleport this test still sees
            // TeleportUp and skips. The loop does not stop at a match, so it ends on the largest Y
            // in the column holding TeleportUp.
            if (block.Karta == Karta.TeleportDown)
            {
                for (int i = 0; i < karta[position.X].Count; i++)
                {
                    if (karta[position.X][i].Karta == Karta.TeleportUp)
                    {
                        position.Y = i;
                    }
                }
            }
            return this;
        }

        public Entity Pathing(List<List<Map>> karta, Entity target, bool powerUpMode)
        {
            Log.addLog("Pathing");

            // Power-up mode puts every type into the random branch. Next(0, 5) returns 0 to 4, so
            // each of the five headings, neutral included, has a one-in-five chance.
            if (type == TypeEntity.RandomGhost | powerUpMode)
            {
                int random = new Random().Next(0, 5);
                if (random == 0)
                {
                    direction = Direction.up;
                }
                else if (random == 1)
                {
                    direction = Direction.right;
                }
                else if (random == 2)
                {
                    direction = Direction.left;
                }
                else if (random == 3)
                {
                    direction = Direction.down;
                }
                else if (random == 4)
                {
                    direction = Direction.neutral;
                }
            }
            else if (type == TypeEntity.SeekerGhost)
            {
                try
                {
                    // FindPath gets a new outer list over the same rows, and fresh Map objects for
                    // start and target built from the two positions. The returned path starts at
                    // the ghost's own cell, so element 1 is the next step.
                    List<Map> output = pathfinder.FindPath(new List<List<Map>>(karta), new Map(Karta.Tom, position), new Map(Karta.Tom, target.position));

                    int index = 1;
                    // A single-element path means the ghost already stands on the target. Index 0
                    // then gives a zero difference, and the heading becomes neutral.
                    if (output.Count == 1)
                    {
                        index = 0;
                    }
                    else if (output.Count == 0)
                    {
                        output.Add(new Map(Karta.Tom, position));
                    }

                    //take the diff between the new block and the old block and that is final direction
                    int moveDirX = position.X - output[index].Point.X;
                    int moveDirY = position.Y - output[index].Point.Y;

                    // The differences are own position minus next cell, and Y is tested before X.
                    // For example, at (5,7) with next cell (5,6), moveDirY is 1 and the ghost
                    // heads up. At (5,7) with next cell (6,7), moveDirX is -1 and it heads right.
                    if (moveDirY == 1)
                    {
                        direction = Direction.up;
                    }
                    else if (moveDirY == -1)
                    {
                        direction = Direction.down;
                    }
                    else if (moveDirX == 1)
                    {
                        direction = Direction.left;
                    }
                    else if (moveDirX == -1)
                    {
                        direction = Direction.right;
                    }
                    else
                    {
                        direction = Direction.neutral;
                    }
                }
                catch (Exception e)
                {
                    // Any exception in the search is logged, and direction keeps its previous
                    // value.
                    Log.addLog("KRASCH I ASTAR: " + e.Message);
                    Log.addLog(e.StackTrace);
                }
            }
            else if (type == TypeEntity.PredictionGhost)
            {
                try
                {
                    // Set when a predicted cell is the ghost's own cell. The ghost then aims at
                    // the target's current cell instead.
                    bool pocmanStandStilla = false;
                    // The last free cell ahead, before a wall or the edge of the grid.
                    Map lastFreeBlock = new Map(Karta.Tom, new Point());

                    int moveX = 0;
                    int moveY = 0;

                    // A neutral target gives a step of 0, so every test cell is the target's own
                    // cell, and that becomes the goal unless the ghost stands on it.
                    if (target.direction == Direction.up)
                    {
                        moveY--;
                    }
                    else if (target.direction == Direction.down)
                    {
                        moveY++;
                    }
                    else if (target.direction == Direction.right)
                    {
                        moveX++;
                    }
                    else if (target.direction == Direction.left)
                    {
                        moveX--;
                    }

                    //räkna ut vilket block pacman kommer vara på om den fortsätter rakt fram
                    for (int i = 1; i <= 3; i++)
                    {
                        // Probes one, two and three cells ahead of the target along its heading.
                        Point testPos = new Point(target.position.X + (moveX * i), target.position.Y + (moveY * i));
                        if (testPos == position)
                        {
                            pocmanStandStilla = true;
                            break;
                        }
                        Log.addLog($"X: {testPos.X} Y: {testPos.Y}");
                        // The | operators bind tighter than ||, so the test reads: off the low
                        // edges, or off the high edges, or a wall. Because || stops early, karta
                        // is never indexed with an off-grid cell. A blocked probe makes the cell
                        // one step back the goal. For example, a target at (4,4) heading right
                        // with a wall at (7,4) gives the goal (6,4); if the first probe is
                        // blocked, the goal is the target's own cell.
                        if (testPos.X < 0 | testPos.Y < 0 || testPos.X >= karta.Count | testPos.Y >= karta[0].Count || karta[testPos.X][testPos.Y].Karta == Karta.Vägg)
                        {
                            lastFreeBlock.Point = new Point(testPos.X - moveX, testPos.Y - moveY);
                            break;
                        }

                        lastFreeBlock.Point = testPos;
                    }
                    List<Map> output = new List<Map>();

                    if (pocmanStandStilla)
                    {
                        output = pathfinder.FindPath(new List<List<Map>>(karta), new Map(Karta.Tom, position), new Map(Karta.Tom, target.position));
                    }
                    else
                    {
                        output = pathfinder.FindPath(new List<List<Map>>(karta), new Map(Karta.Tom, position), new Map(Karta.Tom, lastFreeBlock.Point));
                    }

                    // Same reading of the path as for the seeker: element 1 is the next step, and
                    // element 0 when the ghost is already on the goal.
                    int index = 1;
                    if (output.Count == 1)
                    {
                        index = 0;
                    }
                    else if (output.Count == 0)
                    {
                        output.Add(new Map(Karta.Tom, position));
                    }

                    Log.addLog($"Ind: {index} Output size: {output.Count}");

                    //take the diff between the new block and the old block and that is final direction
                    int moveDirX = position.X - output[index].Point.X;
                    int moveDirY = position.Y - output[index].Point.Y;
                    if (moveDirY == 1)
                    {
                        direction = Direction.up;
                    }
                    else if (moveDirY == -1)
                    {
                        direction = Direction.down;
                    }
                    else if (moveDirX == 1)
                    {
                        direction = Direction.left;
                    }
                    else if (moveDirX == -1)
                    {
                        direction = Direction.right;
                    }
                    else
                    {
                        direction = Direction.neutral;
                    }
                }
                catch (Exception e)
                {
                    // A failed search is logged, and the previous heading is kept.
                    Log.addLog("KRASCH I ASTAR: " + e.Message);
                    Log.addLog(e.StackTrace);
                }
            }
            return this;
        }
    }
}
