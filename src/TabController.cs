/*
 * Tab switcher that pairs buttons with views by index. Clicked hides every view, re-enables every
 * button, then shows the chosen view and disables its button. An index outside the views list
 * leaves every view hidden. Start opens tab 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabController : MonoBehaviour
{

    [SerializeField] private List<Button> buttons;
    [SerializeField] private List<GameObject> views;


    // Use this for initialization
    void Start()
    {
        Clicked(0);
    }

    public void Clicked(int index)
    {
        foreach (var view in views)
        {
            view.SetActive(false);
        }
        
        foreach (var button in buttons)
        {
            button.interactable = true;
        }
        
        if(index >= 0 && index < views.Count)
        {
            views[index].SetActive(true);
            buttons[index].interactable = false;
        }
    }
}
