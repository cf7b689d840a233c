// Stand-in for the JumpingNumberTextComponent snippet (not the original): counts the number on its Text up or down.
using UnityEngine;
using UnityEngine.UI;

public class JumpingNumberTextComponent : MonoBehaviour
{
    public float duration = 0.5f;   // seconds a Change takes

    Text text;
    int from, to;
    float elapsed;
    bool running;

    Text Label => text != null ? text : (text = GetComponent<Text>());

    // Shows v at once and stops any running count.
    public void InitChange(int v)
    {
        running = false;
        from = to = v;
        Show(v);
    }

    // Counts the shown number from `from` to `to` over `duration` seconds of game time, ending exactly at `to`.
    public void Change(int from, int to)
    {
        this.from = from; this.to = to; elapsed = 0f;
        running = duration > 0f;
        Show(running ? from : to);
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        if (elapsed >= duration) { running = false; Show(to); return; }
        Show((int)(from + ((double)to - from) * elapsed / duration));
    }

    void Show(int v)
    {
        var t = Label;
        if (t != null) t.text = v.ToString();
    }
}
