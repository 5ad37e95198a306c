/*
 * Opens the card window once for testing. On the first Update it instantiates the prefab and opens
 * it with a blank monster holding three default skills, then clears m_Iinit so later frames do
 * nothing.
 */
using UnityEngine;
using System;

public class MonsterCardWindowDevelopScript : MonoBehaviour
{
    public GameObject       m_OpenWindowPrefab;
    
    bool m_Iinit = true;

    void Update()
    {
        if( m_Iinit )
        {
            // ¶¬
            GameObject obj = UnityEngine.Object.Instantiate(m_OpenWindowPrefab) as GameObject;
            MonsterCardWindowScript script = obj.GetComponent<MonsterCardWindowScript>();
            SIM_Monster monster = new SIM_Monster();
            monster.skills = new SIM_Monster.Skill[3];
            for( int i=0; i<monster.skills.Length; ++i )
            {
                monster.skills[i] = new SIM_Monster.Skill();
            }
            script.OpenWindow( monster, null );

            m_Iinit = false;
        }
    }
    
}
