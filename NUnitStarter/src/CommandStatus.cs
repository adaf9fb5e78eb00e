namespace NUnitStarter
{
	/// <summary>
	/// <para>This class determines command status based on current selection.</para>
	/// </summary>
	internal class CommandStatus
	{
		/// <summary>List of selected items in Solution Explorer</summary>
		private EnvDTE.SelectedItems m_selectedItems;


		/// <summary>
		/// <para>Constructor.</para>
		/// <para>Initializes this command status instance.</para>
		/// </summary>
		/// <param name="selectedItems">List of currently selected items</param>
		public CommandStatus(EnvDTE.SelectedItems selectedItems)
		{
			m_selectedItems = selectedItems;
		}

		/// <summary>
		/// <para>Checks if the command is enabled.</para>
		/// </summary>
		/// <returns>True if command is enabled</returns>
		public bool IsEnabled()
		{
			// IsAvailable guarantees exactly one selected item, so Item(1) is valid below. EnvDTE
			// collections are indexed from 1.
			if (!IsAvailable()) return false;

			EnvDTE.SelectedItem selectedItem = m_selectedItems.Item(1);
			SelectedItemType.DotNetItemType selectedItemType = SelectedItemType.GetItemType(selectedItem);

			switch (selectedItemType)
			{
				case SelectedItemType.DotNetItemType.DotNetProject:
					// Always enabled because user can select references folder and other child items
					// but we can't distinguish between "Solution" and "Misc Files" project
					// See: http://support.microsoft.com/default.aspx?scid=337590&sd=gn&kbid=316982&spid=2170
					return true;
				case SelectedItemType.DotNetItemType.DotNetSourceFile:
					// A source file enables the command only when it holds a test fixture. A
					// project is always enabled.
					return SelectedItemInfo.ContainsTestFixture(selectedItem);
				default:
					return false;
			}
		}

		/// <summary>
		/// <para>Checks if the command is available.</para>
		/// <para>Command could be disabled but visible if user has started test debugging</para>
		/// </summary>
		/// <returns>True if command is available</returns>
		public bool IsAvailable()
		{
			// Only one selected item is allowed
			if (m_selectedItems.Count != 1) return false;

			EnvDTE.SelectedItem selectedItem = m_selectedItems.Item(1);
			SelectedItemType.DotNetItemType selectedItemType = SelectedItemType.GetItemType(selectedItem);

			// Available decides only visibility. Whether the command can be clicked is decided
			// separately by IsEnabled.
			return (selectedItemType != SelectedItemType.DotNetItemType.Other);
		}
	}
}
