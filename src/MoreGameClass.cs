/*
 * Plain holder for one listed game's ids, store link and picture.
 */
using UnityEngine;

public class MoreGameClass
{
	public string comId;
	public string gameId;
	public string marketUrl;
	public Texture2D texture;
}
