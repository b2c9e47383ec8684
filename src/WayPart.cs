/*
 * Builds one segment of a turning path. It places itself after the previous segment, grows its
 * visible part with a one-second DOTween scale tween, lines both sides with wall prefab copies and
 * may drop a coin when the tween ends. Segments share state through PathGanarator: wayItemPos is
 * the running placement point and curentPathScale is the previous segment's signed size. Each new
 * segment reads that size for its corner corrections and then overwrites it. FirstWayPart sets up
 * the opening straight segment, and later segments come from CreatePathItem, which moves the point
 * and then calls ScaleWayPart.
 */
using UnityEngine;
using DG.Tweening;

public class WayPart : MonoBehaviour {

    /// <summary>
    /// Transform whose localScale is the segment's visible body; its length axis is set to zero and
    /// then tweened out.
    /// </summary>
    public Transform part;
    public GameObject wallPartPref;
    /// <summary>
    /// Shared generator; wayItemPos and curentPathScale carry state between segments, so segments
    /// have to be built in path order.
    /// </summary>
    private PathGanarator pathGen;
    public Transform coinParent;
    public GameObject coinPrefab;
    public float xPosPart = 0;


    /// <summary>
    /// Opening segment of fixed size 5 by 24, not tweened; it lays 24 wall pairs 0.5 apart, so the
    /// walls run from y 0.25 to 11.75.
    /// </summary>
    public void FirstWayPart(MoveDirectionType dirType, PathGanarator pathgen)
    {
        pathGen = pathgen;
        Vector2 PartScale = new Vector2(5, 24);
        // Stored so that the first turn's corner corrections see this segment's size.
        pathGen.curentPathScale = PartScale;
        part.localScale = PartScale;
        float yWallLeft = 0.25f;
        float xWallLeft = -1.5f;
        // -1.5 + (5 + 1) * 0.5 = 1.5, which mirrors the left wall at -1.5.
        float xWallRight = -1.5f + (PartScale.x + 1) * 0.5f;
        float yWallRight = 0.25f;
          
        for (int i = 0; i < Mathf.Abs(PartScale.y); i++)
        {
            CreateWallItemL(new Vector2(xWallLeft, yWallLeft));

            CreateWallItemR(new Vector2(xWallRight, yWallRight));
            yWallRight += 0.5f;
            yWallLeft += 0.5f;
        }
    }

    /// <summary>
    /// The length axis gets wayPartLenght, negative for DOWN and LEFT, and the cross axis takes the
    /// player's y scale for vertical parts and x scale for horizontal ones; ZERO gives a zero
    /// vector.
    /// </summary>
    private Vector2 GetScaleWayPart(MoveDirectionType dirType)
    {
        switch (dirType)
        {
            case MoveDirectionType.UP:
                return new Vector2(pathGen.gameController.playerMove.playerScale.y, pathGen.wayPartLenght);
            case MoveDirectionType.DOWN:
                return new Vector2(pathGen.gameController.playerMove.playerScale.y, -pathGen.wayPartLenght);
            case MoveDirectionType.LEFT:
                return new Vector2((-pathGen.wayPartLenght), pathGen.gameController.playerMove.playerScale.x);
            case MoveDirectionType.RIGHT:
                return new Vector2((pathGen.wayPartLenght), pathGen.gameController.playerMove.playerScale.x);
            default:
                return Vector2.zero;
        }
    }
    private void CreateCoin()
    {
        GameObject go = Instantiate(coinPrefab, Vector2.zero, Quaternion.identity);
        go.GetComponent<CoinRoad>().gameController = pathGen.gameController;
        // Parenting comes before localPosition, so the coin lands on coinParent's origin.
        go.transform.parent = coinParent;
        go.transform.localPosition = Vector2.zero;
    }

    /// <summary>
    /// Moves the shared point along curentDirType, positions this segment there, then shapes it for
    /// CreateDirType.
    /// </summary>
    public void CreatePathItem(MoveDirectionType CreateDirType, MoveDirectionType curentDirType, PathGanarator pathGen)
    {
        this.pathGen = pathGen;
        // Distance moved, for example wayPartLenght 10 times stepItem 0.5 gives 5.
        float pos = (pathGen.wayPartLenght) * (pathGen.stepItem);
        float _swing = 0;
        switch (curentDirType)
        {
            case MoveDirectionType.UP:
                // Move up on Y axis;Move Prev WayPArt
                pathGen.wayItemPos = new Vector2(pathGen.wayItemPos.x, pathGen.wayItemPos.y + (pos));
                break;
            case MoveDirectionType.DOWN:
                // Move down on Y axis;Move Prev WayPArt
                _swing = ((5 - pathGen.gameController.playerMove.playerScale.x)) * pathGen.stepItem;
                pathGen.wayItemPos = new Vector2(pathGen.wayItemPos.x, pathGen.wayItemPos.y - (pos) + (_swing));
                break;
            case MoveDirectionType.RIGHT:
                // Move Right on X axis;Move Prev WayPArt
                pathGen.wayItemPos = new Vector2(pathGen.wayItemPos.x + (pos), pathGen.wayItemPos.y);
                break;
            case MoveDirectionType.LEFT:
                // Move Left on X axis;Move Prev WayPArt
                _swing = ((5 - pathGen.gameController.playerMove.playerScale.y)) * pathGen.stepItem;
                pathGen.wayItemPos = new Vector2(pathGen.wayItemPos.x - (pos) + (_swing), pathGen.wayItemPos.y);
                break;

        }
        // ZERO matches no case, so the segment lands on the unchanged point with _swing 0.
        transform.position = pathGen.wayItemPos;
        ScaleWayPart(pathGen.gameController.playerMove.playerScale, curentDirType, CreateDirType, _swing);
    }

    /// <summary>
    /// Walls are laid before curentPathScale is overwritten, because the wall builders read the
    /// previous segment's size.
    /// </summary>
    public void ScaleWayPart(Vector2 playerScale, MoveDirectionType curentDirType, MoveDirectionType CreateDirType, float _swing)
    {

        switch (CreateDirType)
        {
            case MoveDirectionType.UP:
                part.localScale = new Vector2(playerScale.x, 0);
                WallForUp(curentDirType, GetScaleWayPart(CreateDirType), _swing);
                pathGen.curentPathScale = GetScaleWayPart(CreateDirType);
                part.localScale = new Vector2(pathGen.curentPathScale.x, 0);
                break;
            case MoveDirectionType.DOWN:
                part.localScale = new Vector2(playerScale.x, 0);
                // DOWN grows toward negative y, so the part shifts by the previous height in
                // steps, and the length gains 5 minus that height: after a segment 3 high, a
                // length of 10 becomes -10 + (5 - 3) = -12.
                part.localPosition = new Vector2(part.localPosition.x, part.localPosition.y + (pathGen.curentPathScale.y * pathGen.stepItem));
                Vector2 corrected = new Vector2(GetScaleWayPart(CreateDirType).x, GetScaleWayPart(CreateDirType).y + (5 - pathGen.curentPathScale.y));
                WallForDown(curentDirType, corrected, _swing);
                pathGen.curentPathScale = corrected;

                part.localScale = new Vector2(pathGen.curentPathScale.x, 0);
                break;
            case MoveDirectionType.RIGHT:
                part.localScale = new Vector2(0, playerScale.y);
                WallForRight(curentDirType, GetScaleWayPart(CreateDirType), _swing);
                pathGen.curentPathScale = GetScaleWayPart(CreateDirType);
                part.localScale = new Vector2(0, pathGen.curentPathScale.y);
                break;
            case MoveDirectionType.LEFT:
                part.localScale = new Vector2(0, playerScale.y);
                // LEFT mirrors DOWN on X, shifting by the previous width and adding 5 minus it to
                // the length.
                part.localPosition = new Vector2(part.localPosition.x+(pathGen.curentPathScale.x* pathGen.stepItem), part.localPosition.y);
                Vector2 corr = new Vector2(GetScaleWayPart(CreateDirType).x + (5 - pathGen.curentPathScale.x), GetScaleWayPart(CreateDirType).y);
                WallForLeft(curentDirType, corr, _swing);

               part.localScale = new Vector2(0, corr.y);
                pathGen.curentPathScale = corr;
                break;
        }
        // Grows from the collapsed axis to the stored size in one second; Random.Range(0, 2)
        // returns 0 or 1, so a coin appears half the time.
        part.DOScale(pathGen.curentPathScale, 1).OnComplete(() => { if (UnityEngine.Random.Range(0, 2) == 0) CreateCoin(); });
    }

    /// <summary>
    /// Vertical walls at x -1.5 and -1.5 + (width + 1) * 0.5, placed 0.5 apart. After LEFT the
    /// right wall, and after RIGHT the left wall, starts (previous height + 1) steps higher and
    /// gets |length| - 6 + (5 - previous height) items: with length 10 and height 3 that is 6 items
    /// against 10. Other previous directions lay no walls.
    /// </summary>
    private void WallForUp(MoveDirectionType curentDirType, Vector2 scaleCorect, float _swing)
    {
        float xWallLeft = -1.5f;
        float yWallLeft = 0.25f;
        float xWallRight = xWallLeft + (scaleCorect.x + 1) * 0.5f;
        float yWallRight = 0.25f;
        float _reductionY = 5 - pathGen.curentPathScale.y;
       
        if (curentDirType == MoveDirectionType.LEFT)
        {
            yWallRight += ((pathGen.curentPathScale.y + 1) * pathGen.stepItem);
            for (int i = 0; i < Mathf.Abs(scaleCorect.y); i++)
            {
                
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                yWallLeft += 0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.y) -6+ _reductionY; i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                yWallRight += 0.5f;
            }
        }
        else if (curentDirType == MoveDirectionType.RIGHT)
        {
            yWallLeft += ((pathGen.curentPathScale.y + 1) * pathGen.stepItem);
            for (int i = 0; i < Mathf.Abs(scaleCorect.y) - 6 + _reductionY; i++)
            {
                
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                yWallLeft += 0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.y); i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                yWallRight += 0.5f;
            }
        }
    }
    /// <summary>
    /// Downward walls start at y -0.25 and step down by 0.5. The full-length wall is offset by the
    /// previous height in steps, and the other gets |length| - 5 + (5 - previous height) items.
    /// </summary>
    private void WallForDown(MoveDirectionType curentDirType, Vector2 scaleCorect, float _swing)
    {
        float xWallLeft = -1.5f;
        float yWallLeft = -0.25f;
        float xWallRight = xWallLeft + (scaleCorect.x + 1) * 0.5f;
        float yWallRight = -0.25f;
        float _reductionY = 5 - pathGen.curentPathScale.y;
    
        if (curentDirType == MoveDirectionType.LEFT)
        {

            yWallLeft += ((pathGen.curentPathScale.y) * pathGen.stepItem);
            // scaleCorect.y is negative here, so Mathf.Abs turns it into a positive item count.
            for (int i = 0; i < Mathf.Abs(scaleCorect.y); i++)
            {
                
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                yWallLeft -= 0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.y) - 5 + _reductionY; i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                yWallRight -= 0.5f;
            }
        }
        else if (curentDirType == MoveDirectionType.RIGHT)
        {
            yWallRight += ((pathGen.curentPathScale.y) * pathGen.stepItem);
            for (int i = 0; i < Mathf.Abs(scaleCorect.y) - 5 + _reductionY; i++)
            {
                
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                yWallLeft -= 0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.y); i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                yWallRight -= 0.5f;
            }
        }
    }
    /// <summary>
    /// Horizontal rows at y -0.25 and -0.25 + (height + 1) * stepItem, stepping x by -0.5. After UP
    /// the left row starts at -1.5 with |length| - 5 + (5 - previous width) items, and after DOWN
    /// the right row does. The full row starts at 1 - (5 - previous width) * 0.5, which is 0 for a
    /// previous width of 3.
    /// </summary>
    private void WallForLeft(MoveDirectionType curentDirType, Vector2 scaleCorect, float _swing)
    {
        float xWallLeft = 1;
        float yWallLeft = -0.25f;
        float xWallRight = 1f;
        float yWallRight = yWallLeft + ((scaleCorect.y + 1) * pathGen.stepItem);
        float _reductionY = 5 - pathGen.curentPathScale.x;
       
        if (curentDirType == MoveDirectionType.UP)
        {

            xWallLeft = -1.5f;
            xWallRight -= _reductionY * 0.5f;
            for (int i = 0; i < Mathf.Abs(scaleCorect.x) - 5 + _reductionY; i++)
            {
                
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                xWallLeft -= 0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.x); i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                xWallRight -= 0.5f;
            }
        }
        else if (curentDirType == MoveDirectionType.DOWN)
        {
            xWallLeft -= _reductionY * 0.5f;
            xWallRight = -1.5f;
            for (int i = 0; i < Mathf.Abs(scaleCorect.x); i++)
            {
               
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                xWallLeft -= 0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.x) - 5 + _reductionY; i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                xWallRight -= 0.5f;
            }
        }

    }
    /// <summary>
    /// Rows start at x -1 and step +0.5. After UP the left row is offset by the previous width in
    /// steps and shortened to |length| - 5 + (5 - previous width); after DOWN the right row is
    /// offset at full length and the left row is shortened.
    /// </summary>
    private void WallForRight(MoveDirectionType curentDirType, Vector2 scaleCorect, float _swing)
    {
        float xWallLeft = -1f;
        float yWallLeft = -0.25f;
        float xWallRight = -1f;
        float yWallRight = yWallLeft + ((scaleCorect.y + 1) * pathGen.stepItem);
        float _reductionY = 5 - pathGen.curentPathScale.x;
       
        if (curentDirType == MoveDirectionType.UP)
        {
            xWallLeft += (pathGen.curentPathScale.x *pathGen.stepItem);
            for (int i = 0; i < Mathf.Abs(scaleCorect.x) - 5 + _reductionY; i++)
            {
               
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                xWallLeft +=0.5f;
            }
            for (int i = 0; i <Mathf.Abs( scaleCorect.x); i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                 xWallRight +=0.5f;
            }
        }
        else if (curentDirType == MoveDirectionType.DOWN)
        {
            xWallRight +=(pathGen.curentPathScale.x* pathGen.stepItem);
            for (int i = 0; i < Mathf.Abs(scaleCorect.x); i++)
            {
                
                CreateWallItemL(new Vector2(xWallLeft, yWallLeft));
                 xWallLeft +=0.5f;
            }
            for (int i = 0; i < Mathf.Abs(scaleCorect.x) - 5 + _reductionY; i++)
            {
                
                CreateWallItemR(new Vector2(xWallRight, yWallRight));
                 xWallRight +=0.5f;
            }
        }

    }

    /// <summary>
    /// Walls are children of this segment, so they move and are destroyed with it; the offset is
    /// set after parenting, so it is in segment space.
    /// </summary>
    private void CreateWallItemR(Vector2 right)
    {
        GameObject go = Instantiate(wallPartPref, Vector2.zero, Quaternion.identity);
        go.transform.parent = gameObject.transform;
        go.transform.localPosition = right;
        go.name = "wallRight";
    }
    private void CreateWallItemL(Vector2 left)
    {
        GameObject go = Instantiate(wallPartPref, Vector2.zero, Quaternion.identity);
        go.transform.parent = gameObject.transform;
        go.transform.localPosition = left;
        go.name = "wallLeft";
    }
    /// <summary>
    /// Destroying the segment also removes its wall children.
    /// </summary>
    public void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
