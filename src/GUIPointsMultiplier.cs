using System;
using UnityEngine;

/// <summary>
/// Score combo popup: shows "x" and the multiplier in its text mesh, rises and is destroyed after
/// its lifetime.
/// </summary>
public class GUIPointsMultiplier : MonoBehaviour
{
    public float RiseSpeed = 1f;
    public float LifeTime = 1f;

    private int _multiplier;

    public int Multiplier
    {
        get { return _multiplier; }
        set
        {
            _multiplier = value;
            GetComponent<TextMesh>().text = "x" + _multiplier;
        }
    }

    private void Start()
    {
        Invoke("DestroyPopup", LifeTime);
    }

    private void Update()
    {
        // Rises toward the top of the screen.
        transform.position += Vector3.forward * RiseSpeed * Time.deltaTime;
    }

    private void DestroyPopup()
    {
        Destroy(gameObject);
    }
}

public class GUIPointsDestroyedEventArgs : EventArgs
{
}
