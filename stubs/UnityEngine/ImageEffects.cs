// Stand-in for Unity's standard-assets image effects (not the real effects): components that keep their
// settings; nothing is drawn.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour { }
public class NoiseEffect : MonoBehaviour { }
public class SepiaToneEffect : MonoBehaviour { }
public class TwirlEffect : MonoBehaviour
{
    public float angle = 50f;
}
