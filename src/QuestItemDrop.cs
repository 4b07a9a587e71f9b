/*
 * Each time the object is enabled, it rolls whether it carries a quest item and which one, and
 * shows only that item's representation. GenerateQuestItem later takes an inactive copy of the
 * chosen type from the shared QuestItemPool, puts it here with a random yaw and pushes it upward.
 * The pool is indexed by the same number, so itemRepresentation must list item types in the same
 * order as the pool.
 */
using UnityEngine;

public class QuestItemDrop : MonoBehaviour
{
    public bool generateQuestItem;

    public float appearChange = 0.05f;

    public GameObject[] itemRepresentation; //interface with different objects representing quest items

    private int questItemIndex;

    private bool exiting = false;

    // Use this for initialization
    void Start ()
    {
        // OnEnable ran first, so only the representation it picked stays shown.
        for (int i = 0; i < itemRepresentation.Length; i++)
        {
            itemRepresentation[i].SetActive(generateQuestItem && i == questItemIndex);
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < itemRepresentation.Length; i++)
        {
            itemRepresentation[i].SetActive(false);
        }

        generateQuestItem = false;

        float randomQuestItemValue = Random.Range(0f, 1f);

        // With appearChange 0.05, about one enable in twenty gives a quest item. A value of 0
        // never does.
        if (randomQuestItemValue < appearChange)
        {
            generateQuestItem = true;
        }

        if (generateQuestItem)
        {
            questItemIndex = Random.Range(0, itemRepresentation.Length);

            itemRepresentation[questItemIndex].SetActive(true);
        }
    }

    public void GenerateQuestItem()
    {
        if (generateQuestItem)
        {
            GameObject questItem = QuestItemPool.instance.getQuestObject(questItemIndex);

            // Null means every pooled copy of this type is active, so nothing drops.
            if (questItem != null)
            {
                questItem.transform.localEulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
                questItem.transform.position = transform.position;

                questItem.SetActive(true);

                questItem.GetComponent<Rigidbody>().AddForce(Vector3.up * 5f, ForceMode.VelocityChange);
            }
        }
    }
}
