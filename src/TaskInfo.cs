/*
 * Holds one task's texts and finds a task by a linear scan of XmlSysConfig.TaskInfoList, giving
 * null when nothing matches.
 */
using System;

public class TaskInfo
{
	public String id;

	public String taskName;

	public String taskInfo;

	public String taskLink;

    public static TaskInfo getTaskInfoByID(String id)
    {
        foreach (TaskInfo taskInfo in XmlSysConfig.TaskInfoList)
        {
            if (id == taskInfo.id)
            {
                return taskInfo;
            }
        }

        return null;
    }
}
