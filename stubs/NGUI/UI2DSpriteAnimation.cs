// Stand-in for NGUI's UI2DSpriteAnimation: once played, steps its frames onto the UI2DSprite at its frame rate (real time).
using UnityEngine;

public class UI2DSpriteAnimation : MonoBehaviour
{
    public int framerate = 20;
    public Sprite[] frames = new Sprite[0];
    private bool playing;
    private float wait;
    private int index;

    public void Play()
    {
        playing = true;
    }

    void Update()
    {
        if (!playing || frames.Length == 0)
        {
            return;
        }
        wait += Time.unscaledDeltaTime;
        if (wait < 1f / framerate)
        {
            return;
        }
        wait = 0f;
        index = (index + 1) % frames.Length;
        GetComponent<UI2DSprite>().sprite2D = frames[index];
    }
}
