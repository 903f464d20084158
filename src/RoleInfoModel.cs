/*
 * Plain data for one role: texts, image resource names, and base ATK, HP and POW values.
 */
using System;
using UnityEngine;

public class RoleInfoModel
{
    public int id;

    public String name;

    public String desc;

    public String roleImage;

    public String nameImage;

    public String darkImage;

    public String HeadLight;

    public String HeadGray;

    public int ATK;

    public int HP;

    public int POW;
   
}
