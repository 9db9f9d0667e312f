namespace XMLData
{
}

namespace ConditionData
{
}

public class DataSupport
{
    /// <summary>
    /// Experience needed to leave the given level: 200 for level 1, 200 more for each level after.
    /// </summary>
    public static int lvUpExp(int level)
    {
        return level * 200;
    }
}
