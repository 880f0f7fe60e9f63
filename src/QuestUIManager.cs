/*
 * Mirrors the quest list into text slots by index, each showing name, description and progress,
 * such as Quest 2: Throw Bubble Buddy (3/5). Completed quests are struck through in gray, the
 * active one is black and the rest are white. Slots beyond the quest list are blanked.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class QuestUIManager : MonoBehaviour
{
    public List<TextMeshProUGUI> questTexts;

    public QuestManager questManager;

    void Start()
    {
        UpdateQuestUI();
    }

    public void UpdateQuestUI()
    {

        for (int i = 0; i < questTexts.Count; i++)
        {
            if (i < questManager.quests.Count)
            {
                var quest = questManager.quests[i];

                questTexts[i].text = $"{quest.questName}: {quest.description} ({quest.currentProgress}/{quest.targetAmount})";

                if (quest.IsComplete())
                {
                    questTexts[i].fontStyle = FontStyles.Strikethrough;
                    questTexts[i].color = Color.gray;
                }
                else if (i == questManager.currentQuestIndex)
                {
                    questTexts[i].color = Color.black;
                }
                else
                {
                    questTexts[i].color = Color.white;
                }
            }
            else
            {
                questTexts[i].text = "";
                questTexts[i].color = Color.white;
            }
        }
    }

    public void OnQuestProgressUpdated()
    {
        UpdateQuestUI();
    }
}
