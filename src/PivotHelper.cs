/*
 * Draws a wire sphere of the chosen size and colour at this object's position in the editor Scene
 * view.
 */
using UnityEngine;

public class PivotHelper : MonoBehaviour
{
    public float size;
    public Color gColor;

    private void OnDrawGizmos()
    {
        Gizmos.color = this.gColor;
        Gizmos.DrawWireSphere(this.transform.position, this.size);
    }
}
