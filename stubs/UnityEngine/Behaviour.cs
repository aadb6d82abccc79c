// Stand-in for the Unity engine's Behaviour (no engine here): a component that can be enabled, with OnEnable/OnDisable when toggled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				if (value)
				{
					Engine.SendEnable(this);
				}
				else
				{
					Engine.SendDisable(this);
				}
			}
		}

		internal override bool IsEnabled
		{
			get { return m_Enabled; }
		}
	}
}
