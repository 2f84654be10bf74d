/*
 * Plain container for experience tables: four character experience lists with suffixes 0 to 3 and
 * one user experience list, with no logic of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ExpData
{
    public List<Exp_class.char_exp> _char_exp_0 = new List<Exp_class.char_exp>();
    public List<Exp_class.char_exp> _char_exp_1 = new List<Exp_class.char_exp>();
    public List<Exp_class.char_exp> _char_exp_2 = new List<Exp_class.char_exp>();
    public List<Exp_class.char_exp> _char_exp_3 = new List<Exp_class.char_exp>();

    public List<Exp_class.user_exp> _user_exp = new List<Exp_class.user_exp>();
}
