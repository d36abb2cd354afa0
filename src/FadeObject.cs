using UnityEngine;

/// <summary>
/// Fades its renderer's material in or out over FadeTime seconds; blinking fades out and in again
/// until FadeIn or FadeOut is called.
/// </summary>
public class FadeObject : MonoBehaviour
{
    public float FadeTime = 0.5f;

    private float _targetAlpha = 1f;
    private bool _blinking;

    public void FadeIn()
    {
        _blinking = false;
        _targetAlpha = 1f;
    }

    public void FadeOut()
    {
        _blinking = false;
        _targetAlpha = 0f;
    }

    public void StartBlinking()
    {
        _blinking = true;
        _targetAlpha = 0f;
    }

    private void Update()
    {
        Color color = renderer.material.color;
        float step = Time.deltaTime / FadeTime;

        if (color.a < _targetAlpha)
        {
            color.a = Mathf.Min(color.a + step, _targetAlpha);
        }
        else
        {
            color.a = Mathf.Max(color.a - step, _targetAlpha);
        }
        renderer.material.color = color;

        // A blinking object turns around each time it reaches full or no alpha.
        if (_blinking && color.a == _targetAlpha)
        {
            _targetAlpha = 1f - _targetAlpha;
        }
    }
}
