using UnityEngine;

// SimulationScene用Input管理

public class SimUIManager : UIManager
{
}
