/*
 * Pairs a skill icon name with its display state.
 */
using System;
using UnityEngine;

public class SkillItemModel
{
    public String iconName;

    public SkillItemState state;
}
