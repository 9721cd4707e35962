// Stand-in for NGUI's UILabel, which is sold outside NuGet: a component that keeps its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}
