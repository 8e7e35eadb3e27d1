using UnityEngine;

/// <summary>
/// Shows one of the panels it manages, its children, and hides the others.
/// </summary>
public class menuManager : MonoBehaviour {
    public void setSt(GameObject panel)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            child.SetActive(child == panel);
        }
    }
}
