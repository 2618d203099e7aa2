using System.Security;

/// <summary>
/// Base of every data table. DataTableManager reads a table's XML file, hands its root element to
/// Load, and keeps the table for GetConfig.
/// </summary>
public class ConfigBase
{
	public ConfigBase()
	{
	}

	/// <summary>
	/// Fills the table from the file's root element; false when the root is not this table's.
	/// </summary>
	public virtual bool Load(SecurityElement element)
	{
		return false;
	}

	/// <summary>
	/// Task_Type values of the task table that the scripts name (read as TaskConfig.TaskTypeConfig).
	/// </summary>
	public enum TaskTypeConfig
	{
		// ReceiveTaskAccept reads a talk task as Task_Type 1.
		JustTalk = 1,
	}

	/// <summary>
	/// Task_Category values of the task table that the scripts name (read as
	/// TaskConfig.TaskSayOutConfig).
	/// </summary>
	public enum TaskSayOutConfig
	{
		// ReceiveTaskAccept puts Task_Category 1 (main tasks, TaskManager.TaskType.TYPE_MAIN) first.
		Trunk = 1,
	}
}
