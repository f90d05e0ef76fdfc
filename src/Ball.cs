/*
 * Moves a ball object in two ways. Update moves its local position around an ellipse every frame,
 * using an angle that keeps growing. MoveBalll and ChangeDestNode move it toward each node of
 * movePath in turn. After the last node, moving stops and fixPos is set, so UpdateBallPos places
 * the ball on target once no LeanTween tween is running on it.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    /// <summary>
    /// Accumulated angle in radians. It grows by speedBall per second and is never reset.
    /// </summary>
    private float counter;

    [Space]
    public Transform target;

    public bool moveBall;
    public Transform[] movePath;
    public int currentNodeID = 0;

    public bool longPath;

    public bool startPosFix;
    public bool fixPos;
    public float speedBall = 5f;
    public float width = 200;
    public float height = 200;

    public float reachDis = 0.1f;
    public float speed = 1;
    public float alternateSpeed=2;
    public float rotSpeed=10;


    /// <summary>
    /// Keeps counter, so the orbit continues from its current angle with the new radii and rate.
    /// </summary>
    public void SetballParameters(float w, float h, float s)
    {
        this.width = w;
        this.height = h;
        this.speedBall = s;
    }

	void Update () {

        counter += Time.deltaTime * speedBall ;
        // Cosine feeds the second axis and sine the first. At angle 0 the ball sits at (0, width);
        // at angle π/2 it sits at (height, 0).
        float x = Mathf.Cos(counter) * width;
        float y = Mathf.Sin(counter) * height;
        float z = 0;
        this.transform.localPosition = new Vector3(y, x, z);

    }

    public void MoveBalll()
    {
        // Moves the ball to the first node once, then clears the flag so later calls move it
        // normally.
        if (startPosFix)
        {
            transform.localPosition = movePath[0].localPosition;
            startPosFix = false;
        }

        Vector3 dest = movePath[currentNodeID].position;
        Vector3 dir = dest - this.transform.position;

        if (currentNodeID <= 24)
        {
            longPath = false;
        }

        // Compares the squared distance with reachDis, so reachDis acts as a squared threshold.
        // For example, 0.1 counts a node as reached within about 0.32 units.
        if (dir.sqrMagnitude > reachDis)
        {
            dir = dir.normalized;
            transform.Translate(dir * speed * Time.deltaTime);
            var rot = Quaternion.LookRotation(dir);
        }
        else
        {
            Debug.Log(currentNodeID + " offset max" + dir.sqrMagnitude);
            ChangeDestNode();

        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, reachDis);
    }

    void ChangeDestNode()
    {
        currentNodeID++;

        Debug.Log(currentNodeID + " nodesC");
        // At this index there is no next node. Clearing moveBall stops UpdateBallPos from calling
        // MoveBalll again.
        if (currentNodeID == movePath.Length)
        {
            moveBall = false;
            fixPos = true;
        }
    }



    private void UpdateBallPos()
    {
        if (moveBall)
        {
            LeanTween.cancel(gameObject); MoveBalll();
        }
        if (fixPos)
        {
            if (!LeanTween.isTweening(gameObject))
            {
                LeanTween.cancel(gameObject);
                transform.position = target.position;
            }
        }
    }
}
