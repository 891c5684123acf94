using UnityEngine;

/// <summary>
/// One item reward box of the result screen.
/// </summary>
public class MaterialBox : MonoBehaviour
{
	public UILabel nameLabel;
	public UISprite icon;
	public UILabel numberLabel;
}
