/*
 * Enums shared by entities, map cells and scores: the kinds of entity, headings, wall sides, move
 * outcomes, difficulty levels (EjVald for none chosen) and the kinds of cell a map grid holds.
 */
namespace POC_man
{
    public enum TypeEntity
    {
        POCMan,
        RandomGhost,
        SeekerGhost,
        PredictionGhost
    }
    public enum Direction
    {
        left,
        right,
        up,
        down,
        neutral
    }
    public enum PosWall
    {
        left,
        right,
        top,
        bottom
    }
    public enum MoveAction
    {
        False,
        True,
        Teleport,
        TeleportNow
    }
    public enum Nivå
    {
        Lätt,
        Medium,
        Svår,
        EjVald
    }
    public enum Karta
    {
        Spawn,
        GhostSpawn,
        /// <summary>
        /// The only cell kind the pathfinder treats as blocked.
        /// </summary>
        Vägg,
        Poäng,
        Tom,
        Powerup,
        TeleportLeft,
        TeleportRight,
        TeleportUp,
        TeleportDown,
        GhostDoor,
        Unfinished,
        Ghost,
        POCMan
    }
}
