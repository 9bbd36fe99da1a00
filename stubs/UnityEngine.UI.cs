// Stand-in for Unity's UI components that the plugin reads and sets.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
	public Sprite sprite { get; set; }

	public bool preserveAspect { get; set; }

	public float fillAmount { get; set; } = 1;
}

public class CanvasScaler : MonoBehaviour
{
	public float scaleFactor { get; set; } = 1;
}
