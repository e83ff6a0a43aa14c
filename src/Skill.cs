/*
 * Stores a skill's name, damage, mana cost and the skills it is weak to. GameController queries
 * these each round to decide who takes damage.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill
{
    private string name;
    private int damage;
    private int manaCost;
    private List<Skill> weakness;

    public Skill(string name, int damage, int manaCost)
    {
        this.name = name;
        this.damage = damage;
        this.manaCost = manaCost;
        this.weakness = new List<Skill>();
    }

    public int getDamage()
    {
        return damage;
    }

    public int getManaCost()
    {
        return manaCost;
    }

    public string getName()
    {
        return name;
    }

    public void addWeakness(Skill sk)
    {
        this.weakness.Add(sk);
    }

    public bool hasWeakness(Skill sk)
    {
        foreach(Skill skill in weakness)
        {
            // Matches by name rather than by reference, so the separately built Skill objects of
            // two players compare equal. A listed skill with a null name throws here.
            if(skill.name.Equals(sk.name))
            {
                return true;
            }
        }
        return false;
    }

}
