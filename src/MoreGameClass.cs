/*
 * Holds one promoted game's store URL, identifiers, image name suffix, texture and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameClass
{

	public string marketUrl;

	public string gameId;

	public string comId;

	public string appExtraImageName;

	public Texture2D texture;

	public Button button;
}
