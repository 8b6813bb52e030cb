using UnityEngine;

public class MenuStoreHadler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<mainMenuScript>().shopRunTask();
    }
}
