using System.Collections.Generic;
using UnityEngine;

public class QuestItemPool : MonoBehaviour
{
    public static QuestItemPool instance;

    public GameObject[] questObjects;

    public int questItemsAmount; //How many copies of each quest item type are pooled

    private List<GameObject> objectPool;

    /// <summary>
    /// Assigned in Awake so instance is set before any Start runs.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        createObjects();	
	}
	
	/// <summary>
	/// Copies are stored grouped by type: type i fills slots i*questItemsAmount through
	/// (i+1)*questItemsAmount-1.
	/// </summary>
	private void createObjects()
    {
        objectPool = new List<GameObject>();

        for (int i = 0; i < questObjects.Length; i++)
        {
            for (int j = 0; j < questItemsAmount; j++)
            {
                GameObject questObject;

                questObject = Instantiate(questObjects[i]); //spawn object

                questObject.transform.parent = transform;

                questObject.SetActive(false); //deactivate the object 

                objectPool.Add(questObject); //save in the object pool
            }
        }
    }

    public GameObject getQuestObject(int index)
    {
        GameObject questObject = null;

        // With questItemsAmount 3, index 2 searches slots 6, 7 and 8. An index beyond questObjects
        // throws.
        int ObjectType = index * questItemsAmount;

        // The loop continues after a match, so the last inactive copy in the range is returned.
        for (int i = ObjectType; i < ObjectType + questItemsAmount; i++) //searches inactive objects into the pool
        {
            if (!objectPool[i].activeInHierarchy)
            {
                questObject = objectPool[i];
            }
        }
        return questObject;
    }
}
