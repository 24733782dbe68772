// Stands in for the HighlightingSystem package (outline glow): plain components; nothing is drawn.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	public void ConstantOnImmediate() { }
	public void ConstantOnImmediate(Color color) { }
	public void ConstantOffImmediate() { }
	public void OccluderOn() { }
	public void On() { }
}

public class HighlightingEffect : MonoBehaviour
{
	public int iterations = 2;
}
