/*
 * Holds references to the mission-end window's four labels and three star objects; it has no
 * behaviour of its own.
 */
using UnityEngine;

public class MissionEnd : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel killedLabel;
	public UILabel objectsLabel;
	public UILabel scoreLabel;
	public GameObject leftStar;
	public GameObject middleStar;
	public GameObject rightStar;
}
