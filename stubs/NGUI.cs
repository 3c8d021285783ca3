// Stand-in for the NGUI widgets (not NGUI): plain labels and sprites, nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}
