/*
 * Writes the user's level from ServerData into the attached UILabel once, at start.
 */
using UnityEngine;

public class UserLvUpdate : MonoBehaviour
{
    UILabel lvlabel;

    void Awake()
    {
        lvlabel = gameObject.GetComponent<UILabel>();
    }
    void Start()
    {
        lvlabel.text = "LEVEL. [81BEF7]" + ServerData.user_lv.ToString();
    }
}
