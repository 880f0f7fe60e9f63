/*
 * Owns the ordered quest list and the index of the active quest. Tool scripts report progress
 * through UpdateProgress, which applies it only to the quest at that index. When a quest reaches
 * its target the index moves up by one, so quests run strictly in list order and CurrentQuest
 * becomes null after the last. Callers find the active quest by comparing CurrentQuest's name with
 * the exact strings set in Start, and each change refreshes the quest UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    public List<Quest> quests = new List<Quest>();
    public int currentQuestIndex = 0;

    /// <summary>
    /// Null once the index passes the end of the list; callers use ?. before comparing names.
    /// </summary>
    public Quest CurrentQuest
    {
        get
        {
            if (currentQuestIndex < quests.Count)
            {
                return quests[currentQuestIndex];
            }
            return null;
        }
    }

    public QuestUIManager questUIManager;


    void Start()
    {
        // Quests are appended, so any entries set in the inspector come first and shift these
        // positions.
        quests.Add(new Quest("Introduce yourself!", "Click Buddle Buddy",10));

        quests.Add(new Quest("Quest 2", "Throw Bubble Buddy",5));

        quests.Add(new Quest("Quest 3", "Tickle Bubble Buddy",10));

        quests.Add(new Quest("Quest 4", "Hug Bubble Buddy for 5 seconds",5));

        quests.Add(new Quest("Quest 5", "Make Bubble Buddy jump for joy with Confetti!",3));

        quests.Add(new Quest("Quest 6", "Hug Bubble Buddy for 20 seconds!!!", 20));

     

        DisplayActiveQuest();
        questUIManager.UpdateQuestUI();
    }

    public void DisplayActiveQuest()
    {
        if (currentQuestIndex < quests.Count)
        {
            var questToDisplay = quests[currentQuestIndex];
            Debug.Log($"Active Quest: {questToDisplay.questName} - {questToDisplay.description}");
        }
        else
        {
            Debug.Log("All quests complete");
        }
    }

    /// <summary>
    /// Example: with Quest 5 current and a target of 3, the third call completes it and Quest 6
    /// becomes current; the UI refreshes in CompleteCurrentQuest and again here.
    /// </summary>
    public void UpdateProgress(int amount)
    {
        if (currentQuestIndex >= quests.Count)
        {
            Debug.Log("No more quests");
            return;
        }

        var questToUpdate = quests[currentQuestIndex];
        questToUpdate.IncrementProgress(amount);

        if (questToUpdate.IsComplete()){
            CompleteCurrentQuest();
        }
        questUIManager.UpdateQuestUI();
    }

    /// <summary>
    /// Advances whatever the progress is, so calling this directly skips the current quest.
    /// </summary>
    public void CompleteCurrentQuest()
    {
        if (currentQuestIndex >= quests.Count){
            Debug.Log("All quests completed!");
            return;
        }

        // Mark the current quest as complete
        var completedQuest = quests[currentQuestIndex];
        Debug.Log($"Quest Completed: {completedQuest.questName}");
        Debug.Log($"~~{completedQuest.questName} - {completedQuest.description}~~");

        // Move to the next quest
        currentQuestIndex++;

        // Display the new active quest
        DisplayActiveQuest();
        questUIManager.UpdateQuestUI();
    }

    public void ResetQuestProgress()
    {
        if (currentQuestIndex < quests.Count)
        {
            var questToReset = quests[currentQuestIndex];
            questToReset.ResetProgress();
            Debug.Log($"Progress reset for quest: {questToReset.questName}");
            questUIManager.UpdateQuestUI();
        }
        else
        {
            Debug.Log("No active quest to reset progress.");
        }
    }
}
