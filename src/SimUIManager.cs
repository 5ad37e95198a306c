using UnityEngine;
using common;

// SimulationScene用Input管理

public class SimUIManager : UIManager
{
}
