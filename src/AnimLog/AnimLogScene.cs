/*
 * Holds the script a battle log is turned into: a Scene is an ordered list of Cuts, and each Cut
 * is an ordered list of actions.
 */
using System.Collections.Generic;

namespace AnimLog
{
    namespace Script
    {
        // カット
        public class Cut
        {
            public List<BaseAction> m_Actions = new List<BaseAction>();
        }

        //	情景
        public class Scene
        {
            public List<Cut> m_Cuts = new List<Cut>();

            public void Clear()
            {
                m_Cuts.Clear();
            }
        }
    }
}
