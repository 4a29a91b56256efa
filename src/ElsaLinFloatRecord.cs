/*
 * Holds one floating-licence entry copied from the native snapshot, with get_ and put_ methods for
 * its start time, status, update and id.
 */
namespace SelsaNo
{
	using System;

	public class ElsaLinFloatRecord
	{
		private byte[] m_szSpare;

		private byte[] m_szComputerName;

		private byte[] m_szUserName;

		/// <summary>
		/// FloatingLicenseSnapshot sets these from the native record's fields of the same name; a
		/// new record holds 0 until then.
		/// </summary>
		private int m_nStartTime;

		private int m_nStatus;

		private int m_nUpdate;

		private int m_nId;

		// StartTime property
		public int get_nStartTime()
		{
			return m_nStartTime;
		}

		public void put_nStartTime(int nValue)
		{
			m_nStartTime = nValue;
		}

		// Status property
		public int get_nStatus()
		{
			return m_nStatus;
		}

		public void put_nStatus(int nValue)
		{
			m_nStatus = nValue;
		}

		// Update property
		public int get_nUpdate()
		{
			return m_nUpdate;
		}

		public void put_nUpdate(int nValue)
		{
			m_nUpdate = nValue;
		}

		// Id property
		public int get_nId()
		{
			return m_nId;
		}

		public void put_nId(int nValue)
		{
			m_nId = nValue;
		}

		// Destructor
		~ElsaLinFloatRecord()
		{
			System.GC.SuppressFinalize(this);
		}
	}
}
