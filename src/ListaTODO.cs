using UnityEngine;
using NaughtyAttributes;

[CreateAssetMenu(fileName = "Lista TODO", menuName = "TODO")]
public class ListaTODO : ScriptableObject
{
    /// <summary>
    /// The text box shows at least 10 lines and scrolls past 50.
    /// </summary>
    [TextArea(10, 50)]
    public string TODO;
}
