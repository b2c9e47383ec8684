using UnityEngine;

/// <summary>
/// Moves the player along its direction while a run is on; a tap turns it into the next segment
/// and a wall ends the run.
/// </summary>
public class PlayerMove : MonoBehaviour
{
    public GameController gameController;
    /// <summary>
    /// The path's cross size that WayPart reads.
    /// </summary>
    public Vector2 playerScale = new Vector2(5, 5);
    public float speed = 5;
    public MoveDirectionType moveDirection = MoveDirectionType.UP;
    public bool isMove;
    private Vector3 startPos;

    void Awake()
    {
        startPos = transform.position;
    }

    void Update()
    {
        if (!isMove)
        {
            return;
        }
        Vector3 step = Vector3.zero;
        switch (moveDirection)
        {
            case MoveDirectionType.UP:
                step = new Vector3(0, 1, 0);
                break;
            case MoveDirectionType.DOWN:
                step = new Vector3(0, -1, 0);
                break;
            case MoveDirectionType.RIGHT:
                step = new Vector3(1, 0, 0);
                break;
            case MoveDirectionType.LEFT:
                step = new Vector3(-1, 0, 0);
                break;
        }
        transform.position = transform.position + step * (speed * Time.deltaTime);
    }

    /// <summary>
    /// Pressed through the full-screen Tap button.
    /// </summary>
    public void Turn()
    {
        if (isMove)
        {
            moveDirection = gameController.pathGanarator.NextPart();
        }
    }

    public void ResetPlayer()
    {
        isMove = false;
        moveDirection = MoveDirectionType.UP;
        transform.position = startPos;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isMove && (other.name == "wallLeft" || other.name == "wallRight"))
        {
            gameController.GameOver();
        }
    }
}
