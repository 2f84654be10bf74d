/*
 * Shows and edits the levels of the three party members. Awake finds each party code from
 * ServerData among the inventory characters. It copies that character's level and code into the
 * matching Constants fields and label: L_ for party1, C_ for party2 and R_ for party3. changeLvup
 * is driven by the clicked button's name and edits those Constants fields directly.
 */
using UnityEngine;

public class testlvup : MonoBehaviour
{
    public GameObject party1up;
    public GameObject party2up;
    public GameObject party3up;

    public GameObject party1down;
    public GameObject party2down;
    public GameObject party3down;

    public UILabel party1label;
    public UILabel party2label;
    public UILabel party3label;

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
        {
            // The else-if chain puts each character into at most one party slot, checked in
            // party1, party2, party3 order; a party code with no matching character leaves its
            // Constants fields and label untouched.
            if (ServerData.party1 == BeginsData.Instance._inventorData._character[i].code)
            {
                Constants.L_Savelv = BeginsData.Instance._inventorData._character[i].lv;
                Constants.L_Code = BeginsData.Instance._inventorData._character[i].code;
                party1label.text = BeginsData.Instance._inventorData._character[i].lv.ToString();
            }
            else if (ServerData.party2 == BeginsData.Instance._inventorData._character[i].code)
            {
                Constants.C_Savelv = BeginsData.Instance._inventorData._character[i].lv;
                Constants.C_Code = BeginsData.Instance._inventorData._character[i].code;
                party2label.text = BeginsData.Instance._inventorData._character[i].lv.ToString();
            }
            else if (ServerData.party3 == BeginsData.Instance._inventorData._character[i].code)
            {
                Constants.R_Savelv = BeginsData.Instance._inventorData._character[i].lv;
                Constants.R_Code = BeginsData.Instance._inventorData._character[i].code;
                party3label.text = BeginsData.Instance._inventorData._character[i].lv.ToString();
            }
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Raising has no upper limit, while lowering stops at 1, so L_lvdown at level 1 leaves the
    /// level at 1. Names other than the six listed do nothing.
    /// </summary>
    public void changeLvup(GameObject obj)
    {
        if (obj.name == "L_lvup")
        {
            Constants.L_Savelv += 1;
            party1label.text = Constants.L_Savelv.ToString();
        }
        else if (obj.name == "L_lvdown")
        {
            if (Constants.L_Savelv.Equals(1))
            {
                return;
            }

            Constants.L_Savelv -= 1;
            party1label.text = Constants.L_Savelv.ToString();
        }
        else if (obj.name == "C_lvup")
        {
            Constants.C_Savelv += 1;
            party2label.text = Constants.C_Savelv.ToString();
        }
        else if (obj.name == "C_lvdown")
        {
            if (Constants.C_Savelv.Equals(1))
            {
                return;
            }

            Constants.C_Savelv -= 1;
            party2label.text = Constants.C_Savelv.ToString();
        }
        else if (obj.name == "R_lvup")
        {
            Constants.R_Savelv += 1;
            party3label.text = Constants.R_Savelv.ToString();
        }
        else if (obj.name == "R_lvdown")
        {
            if (Constants.R_Savelv.Equals(1))
            {
                return;
            }

            Constants.R_Savelv -= 1;
            party3label.text = Constants.R_Savelv.ToString();
        }
    }
}
