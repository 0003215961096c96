/*
 * Holds a named group of applets with an optional image and static name, where m_index counts the
 * applets stored and Add grows the array one slot at a time.
 */
using System;
using System.Drawing;

namespace ELBETO.RibbonApp
{
	public class RibbonAppletGroup
	{
		private Image		 m_groupImage;
		private string		  m_name;
		private IRibbonApplet[]			  m_applets;
		private int			  m_index;
		private string		  m_staticName;

		public RibbonAppletGroup( Image groupImage, string name, IRibbonApplet[] applets )
		{
			this.m_groupImage = groupImage;
			this.m_name = name;
			this.m_applets = applets;
			// A supplied array counts as full, so Add appends after its last element; null gives a
			// count of 0.
			m_index = applets != null ? applets.Length : 0;
		}

		public RibbonAppletGroup(Image groupImage, string name, IRibbonApplet[] applets, string staticName)
		{
			this.m_groupImage = groupImage;
			this.m_name = name;
			this.m_applets = applets;
			m_staticName = staticName;
			m_index = applets != null ? applets.Length : 0;
		}

		public RibbonAppletGroup(string name, IRibbonApplet[] applets)
		{
			this.m_name = name;
			m_applets = applets;
			m_index = applets != null ? applets.Length : 0;
		}

		public RibbonAppletGroup(string name)
		{
			this.m_name = name;
			// Example: ten null slots but count 0, so the first Add resizes the array down to 1
			// and fills slot 0; until then Applets returns the ten nulls.
			m_applets = new IRibbonApplet[10];
			m_index = 0;
		}

		public void Add(IRibbonApplet applet)
		{
			Array.Resize<IRibbonApplet>(ref m_applets, m_index+1);
			m_applets[m_index] = applet;
			m_index++;
		}

		public Image GroupImage
		{
			get
			{
				return this.m_groupImage;
			}
		    set
		    {
		        m_groupImage = value;
		    }
		}

		public string Name
		{
			get
			{
				return this.m_name;
			}
		}

		public IRibbonApplet[] Applets
		{
			get
			{
				return this.m_applets;
			}
		}

		public string StaticName
		{
			get
			{
				return this.m_staticName;
			}
		}
	}
}
