using UnityEngine;

/// <summary>
/// Scatters a chest monster's death reward: the item flies from where the monster died to a spot
/// offset from it, in an arc or straight, over DURATION seconds.
/// </summary>
public class DropItemAnim : MonoBehaviour
{
    private const float DURATION = 0.5f;
    private const float ARC_HEIGHT = 2f;

    private Vector3 startPos;
    private Vector3 endPos;
    private bool arc;
    private float timer = -1f;

    /// <summary>
    /// _offset is added to _startPos to give the landing spot.
    /// </summary>
    public void PlayDeadAnim(Vector3 _startPos, Vector3 _offset, bool _arc)
    {
        startPos = _startPos;
        endPos = _startPos + _offset;
        arc = _arc;
        timer = 0f;
        transform.position = startPos;
    }

    void Update()
    {
        if (timer < 0f)
        {
            return;
        }
        timer += Time.deltaTime;
        float t = timer >= DURATION ? 1f : timer / DURATION;
        Vector3 pos = Vector3.Lerp(startPos, endPos, t);
        if (arc)
        {
            pos.y += Mathf.Sin(t * 180f * Mathf.Deg2Rad) * ARC_HEIGHT;
        }
        transform.position = pos;
        // Landed: the item stays where it is for the player to pick up.
        if (t >= 1f)
        {
            timer = -1f;
        }
    }
}
