using System;

namespace daltavik.Controls
{
	/// <summary>
	/// 显示模式枚举
	/// </summary>
	public enum ViewTypes
	{
		/// <summary>
		/// Original is 0, the default value of any unset ViewTypes field.
		/// </summary>
		Original = 0,
		_16__9 = 1,
		_4__3 = 2,
		Full = 3
		
	}

	/// <summary>
	/// 视频特效枚举
	/// </summary>
	public enum Effects 
	{
		/// <summary>
		/// 无特效
		/// </summary>
		No_Effect=0,
		/// <summary>
		/// 灰度特效
		/// </summary>
		Gray=1036,
		/// <summary>
		/// 浮雕特效
		/// </summary>
		Emboss=1034,
		/// <summary>
		/// 老电影特效
		/// </summary>
		Old_film=1035,
	}

	/// <summary>
	/// 3D视频特效枚举
	/// </summary>
	public enum Effects_3D
	{
		/// <summary>
		/// 无3D特效
		/// </summary>
		Turn_off_3D_Effect=0,
		/// <summary>
		/// 红蓝3D
		/// </summary>
		Red_Blue=1071,
		/// <summary>
		/// 红绿3D
		/// </summary>
		Green_Red=1072,
		/// <summary>
		/// 黄蓝3D
		/// </summary>
		Yellow_Blue=1073,
	}

	/// <summary>
	/// No StructLayout attribute, so it takes the default sequential layout of two 8-byte lengths.
	/// </summary>
	[Serializable]
	public struct FadeInfo
	{
		public long m_fadeIn_len;
		public long m_fadeOut_len;
	}
	
}
