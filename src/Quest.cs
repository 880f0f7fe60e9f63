/// <summary>
/// Serializable record of one quest's name, description and target. Progress is clamped to the
/// target on each increment, reads complete once it reaches the target, and can be zeroed. Example:
/// target 5, progress 4, adding 3 stores 5.
/// </summary>
[System.Serializable]
public class Quest
{
    public string questName;
    public string description;
    public int targetAmount;
    public int currentProgress;

    public Quest(string questName, string description, int targetAmount)
    {
        this.questName = questName;
        this.description = description;
        this.targetAmount = targetAmount;
        this.currentProgress = 0;
    }

    public bool IsComplete()
    {
        return currentProgress >= targetAmount;
    }

    public void IncrementProgress(int amount = 1)
    {
        currentProgress += amount;
        if (currentProgress > targetAmount)
        {
            currentProgress = targetAmount;
        }
    }

    public void ResetProgress()
    {
        currentProgress = 0;
    }
}
