/*
 * Finds a shortest four-way path between two cells of a grid with A*. Every step costs 1, and the
 * Manhattan distance to the target decides the search order. FindPath takes cells from a priority
 * queue, skips Vägg cells and records each cell's best predecessor. When it reaches the target's
 * coordinates, RetracePath rebuilds the path. GetNeighbors supplies the in-bounds neighbors,
 * indexing the grid as grid[x][y].
 */
namespace POC_man
{
    public class AStarPathfinder
    {
        private int GetHeuristic(Map a, Map b)
        {
            // Manhattan distance: for example, (1,2) to (4,6) gives 3 + 4 = 7. With unit steps
            // this never overestimates, so the first time the target is dequeued its path is a
            // shortest one.
            return Math.Abs(a.Point.X - b.Point.X) + Math.Abs(a.Point.Y - b.Point.Y);
        }
        public List<Map> FindPath(List<List<Map>> grid, Map start, Map target)
        {
            Log.addLog("Find Path");

            var openSet = new PriorityQueue<Map, int>();
            var cameFrom = new Dictionary<Map, Map>();
            var gScore = new Dictionary<Map, int>();

            openSet.Enqueue(start, 0);
            gScore[start] = 0;

            while (openSet.Count > 0)
            {
                var current = openSet.Dequeue();
                // The target is matched by its Point rather than by reference, since target may be
                // a new Map that is not in the grid.
                if (current.Point == target.Point)
                    return RetracePath(cameFrom, current);

                foreach (var neighbor in GetNeighbors(grid, current))
                {
                    if (neighbor.Karta == Karta.Vägg) continue;

                    int tentativeGScore = gScore[current] + 1; // Distance between neighbors is always 1
                    if (!gScore.ContainsKey(neighbor) || tentativeGScore < gScore[neighbor])
                    {
                        cameFrom[neighbor] = current;
                        gScore[neighbor] = tentativeGScore;
                        int fScore = tentativeGScore + GetHeuristic(neighbor, target);
                        openSet.Enqueue(neighbor, fScore);
                    }
                }
            }

            // An empty list means no open cell links start to the target.
            return [];
        }

        private List<Map> RetracePath(Dictionary<Map, Map> cameFrom, Map current)
        {
            Log.addLog("Retrace Path");

            // The path is built backwards and then reversed, so index 0 is the start and index 1
            // is the first step. For example, (1,1) to (1,3) gives [(1,1), (1,2), (1,3)].
            var path = new List<Map> { current };
            while (cameFrom.ContainsKey(current))
            {
                current = cameFrom[current];
                path.Add(current);
            }

            path.Reverse();
            return path;
        }

        private List<Map> GetNeighbors(List<List<Map>> grid, Map node)
        {
            var neighbors = new List<Map>();
            int[] dx = { -1, 1, 0, 0 };
            int[] dy = { 0, 0, -1, 1 };

            int numRows = grid.Count;
            int numCols = numRows > 0 ? grid[0].Count : 0;

            for (int i = 0; i < 4; i++)
            {
                int newX = node.Point.X + dx[i];
                int newY = node.Point.Y + dy[i];
                // numRows bounds X and the length of the first row bounds Y, so every row is taken
                // to be as long as row 0.
                if (newX >= 0 && newX < numRows && newY >= 0 && newY < numCols)
                    neighbors.Add(grid[newX][newY]);
            }

            return neighbors;
        }
    }
}
