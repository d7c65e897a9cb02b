using UnityEngine;

public class WallBehavior : MonoBehaviour
{
    /// <summary>
    /// The mode argument is accepted but currently has no effect on the wall.
    /// </summary>
    public void SetMode(int m) {
        
    }
}
