/*
 * Swaps the system cursor for a software-drawn texture, hotspot at top-left, at start.
 */
using UnityEngine;

public class CustomController : MonoBehaviour
{
    [SerializeField] private Texture2D cursor;

    void Start()
    {
        Cursor.SetCursor(cursor, Vector3.zero, CursorMode.ForceSoftware);
    }
}
