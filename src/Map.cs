/*
 * Pairs a cell kind with the cell's grid coordinates.
 */
namespace POC_man
{
    public class Map
    {
        public Karta Karta;
        public Point Point;
        public Map(Karta karta, Point point)
        {
            this.Karta = karta;
            this.Point = point;
        }
    }
}
