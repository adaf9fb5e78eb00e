/*
 * Decides whether the NUnit run and debug commands are shown and enabled for the current
 * selection. Connect.QueryStatus builds one per query over the DTE selection. IsAvailable requires
 * exactly one selected item of a known type. IsEnabled also requires that item to be a project, or
 * a source file containing a test fixture.
 */
using EnvDTE;

namespace NUnitStarter
{
	class CommandStatus
	{
		SelectedItems m_selectedItems;

		public CommandStatus(SelectedItems selectedItems)
		{
			m_selectedItems = selectedItems;
		}

		public bool IsEnabled()
		{
			if (!IsAvailable())
			{
				return false;
			}
			// EnvDTE collections are 1-based, so Item(1) is the single selected item that
			// IsAvailable has already checked for.
			SelectedItem selectedItem = m_selectedItems.Item(1);
			SelectedItemType.DotNetItemType itemType = SelectedItemType.GetItemType(selectedItem);
			switch (itemType)
			{
				case SelectedItemType.DotNetItemType.DotNetProject:
					return true;
				case SelectedItemType.DotNetItemType.DotNetSourceFile:
					return SelectedItemInfo.ContainsTestFixture(selectedItem);
				default:
					return false;
			}
		}

		public bool IsAvailable()
		{
			// Selecting nothing or several items hides the commands.
			if (m_selectedItems.Count != 1)
			{
				return false;
			}
			SelectedItem selectedItem = m_selectedItems.Item(1);
			SelectedItemType.DotNetItemType itemType = SelectedItemType.GetItemType(selectedItem);
			return itemType != SelectedItemType.DotNetItemType.Other;
		}
	}
}
