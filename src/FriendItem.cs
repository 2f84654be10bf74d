/*
 * Holds one friend entry's ids, list index, tab type and the labels, sprites and buttons showing
 * it.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {
    public string user_id;
    public string friend_id;

    public int indexNum;
    public FriendSystem.TAP tapType;

    public UISprite RateImage, FaceImage, TypeImage;
    public UILabel level, date, name;
    public GameObject goReject, goOK, goCancel, goDel, goInvite;
}
