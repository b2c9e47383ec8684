using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the path from WayPart segments in path order and keeps a few of them ahead of the
/// player; after UP comes LEFT or RIGHT at random, after LEFT or RIGHT comes UP.
/// </summary>
public class PathGanarator : MonoBehaviour
{
    public GameController gameController;
    public GameObject wayPartPrefab;
    public float wayPartLenght = 24;
    public float stepItem = 0.5f;
    public Vector2 wayItemPos;
    public Vector2 curentPathScale;
    public int partsAhead = 3;
    private Vector2 startPos;
    private readonly List<WayPart> parts = new List<WayPart>();
    private readonly List<MoveDirectionType> directions = new List<MoveDirectionType>();

    void Awake()
    {
        startPos = wayItemPos;
    }

    void Start()
    {
        BuildPath();
    }

    /// <summary>
    /// The first segment goes up from the start, then partsAhead more follow.
    /// </summary>
    public void BuildPath()
    {
        wayItemPos = startPos;
        WayPart first = Instantiate(wayPartPrefab, wayItemPos, Quaternion.identity).GetComponent<WayPart>();
        first.FirstWayPart(MoveDirectionType.UP, this);
        parts.Add(first);
        directions.Add(MoveDirectionType.UP);
        for (int i = 0; i < partsAhead; i++)
        {
            AddPart();
        }
    }

    public void ResetPath()
    {
        foreach (WayPart part in parts)
        {
            part.DestroyGameObject();
        }
        parts.Clear();
        directions.Clear();
        BuildPath();
    }

    /// <summary>
    /// The player has turned into the next segment: one more is built ahead, and only the
    /// segment it turned from is kept behind it. Returns the direction of the segment turned into.
    /// </summary>
    public MoveDirectionType NextPart()
    {
        AddPart();
        if (parts.Count > partsAhead + 2)
        {
            parts[0].DestroyGameObject();
            parts.RemoveAt(0);
            directions.RemoveAt(0);
        }
        return directions[directions.Count - 1 - partsAhead];
    }

    private void AddPart()
    {
        MoveDirectionType last = directions[directions.Count - 1];
        MoveDirectionType next = MoveDirectionType.UP;
        if (last == MoveDirectionType.UP)
        {
            next = Random.Range(0, 2) == 0 ? MoveDirectionType.LEFT : MoveDirectionType.RIGHT;
        }
        WayPart part = Instantiate(wayPartPrefab, Vector2.zero, Quaternion.identity).GetComponent<WayPart>();
        part.CreatePathItem(next, last, this);
        parts.Add(part);
        directions.Add(next);
    }
}
