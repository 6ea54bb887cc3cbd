/*
 * Collectible task whose progress is saved through Controller. When the Player touches it, it
 * records either a whole task (miniTaskNumber -1) or one mini task. Finishing a task pays
 * rewardValue, shows taskText and removes the map icon. Start reads whether the collider is a
 * trigger, so that only one of OnTriggerEnter and OnCollisionEnter reacts. It also hides parts
 * that saved progress already marks as complete.
 */
using UnityEngine;

public class Task : MonoBehaviour {

    public GameObject particleEffect;
    public GameObject mainObject;
    public int taskNumber;
    public int miniTaskNumber;
    public string taskText;
    public AudioClip taskClip;
    public bool hideGameObjectOnCompletion;

    /// <summary>
    /// True for trigger colliders. It stays false when no Box or Sphere collider is found, so
    /// collisions are used instead.
    /// </summary>
    private bool isTriggered;
    /// <summary>
    /// Mini tasks are numbered from 1 to this value when checking whether the whole task is done.
    /// </summary>
    public int maxMiniTasks = 4;
    public int rewardValue = 1000;
    public bool canPlaySound = true;

    void Start()
    {
        if (mainObject == null)
        {
            mainObject = gameObject;
        }

        // The checks run in order Box, Sphere, then Mesh; the first collider type found decides.
        if (mainObject.GetComponent<BoxCollider>())
        {
            isTriggered = mainObject.GetComponent<BoxCollider>().isTrigger;
        }
        else if (mainObject.GetComponent<SphereCollider>())
        {
            isTriggered = mainObject.GetComponent<SphereCollider>().isTrigger;
        }
        else if (mainObject.GetComponent<MeshCollider>())
        {
            isTriggered = false;
        }

        // -1 marks a whole task rather than a mini task.
        if ( miniTaskNumber == -1 && Controller.IsTaskCompleted(taskNumber))
        {
            particleEffect.gameObject.SetActive(false);
            HideMapIcon();

            if (hideGameObjectOnCompletion)
            {
                gameObject.SetActive(false);
            }

            GetComponent<Task>().enabled = false;
        }
        else if (Controller.IsMiniTaskCompleted(taskNumber, miniTaskNumber))
        {
            particleEffect.gameObject.SetActive(false);
            mainObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(isTriggered)
        {
            CheckCompletionTask(other.tag);
        }
    }

    void OnCollisionEnter(Collision collision)
    {

        if(!isTriggered)
        {
            CheckCompletionTask(collision.transform.tag);
        }
    }

    void CompleteTask()
    {
        Controller.CompleteTask(taskNumber);
        GameController.SharedController().ShowTaskText(taskText);
        Controller.UpdateCurrency(rewardValue);
        GameController.SharedController().UpdateData(rewardValue,Constants.EnemyType.kEnemyNone,Constants.ExtraType.kExtraNone);
        GetComponent<Task>().enabled = false;
        HideMapIcon();

        // With hideGameObjectOnCompletion set, this only switches off the BoxCollider so the task
        // cannot be touched again.
        if (hideGameObjectOnCompletion)
        {
            if (GetComponent<BoxCollider>())
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    void HideMapIcon()
    {
        if (GetComponent<bl_MiniMapItem>())
        {
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(GetComponent<bl_MiniMapItem>());
        }
    }

    void CheckCompletionTask(string tag)
    {
        if (tag.Equals("Player"))
        {
            particleEffect.gameObject.SetActive(false);


            // Whole tasks complete on the first touch, and only if they are not already recorded.
            if (miniTaskNumber == -1)
            {
                if (!Controller.IsTaskCompleted(taskNumber))
                {
                    if (canPlaySound)
                    {
                        GameController.SharedController().soundManager.PlayTaskSound(taskClip);
                    }

                    CompleteTask();
                }
            }
            else if (!Controller.IsMiniTaskCompleted(taskNumber, miniTaskNumber))
            {
                Controller.CompleteMiniTask(taskNumber, miniTaskNumber);

                if (hideGameObjectOnCompletion) {

                    if (GetComponent<BoxCollider>())
                    {
                        GetComponent<BoxCollider>().enabled = false;
                    }
                }

               
                // For example, with maxMiniTasks 4 and mini tasks 1, 2 and 4 done, mini task 3 is
                // missing, so the task is not complete yet.
                bool completedTask = true;

                //check all mini tasks
                for (int i = 1; i <= maxMiniTasks; i++)
                {
                    if (!Controller.IsMiniTaskCompleted(taskNumber, i))
                    {
                        completedTask = false;

                        break;
                    }
                }

                if (completedTask)
                {
                    if (canPlaySound)
                    {
                        GameController.SharedController().soundManager.PlayTaskSound(taskClip);
                    }

                    CompleteTask();
                }
            }
        }
    }

    public void Activate()
    {
        // Re-shows the object only while the task is unfinished.
        if (!Controller.IsTaskCompleted(taskNumber))
        {
            gameObject.SetActive(true);
        }
    }
}
