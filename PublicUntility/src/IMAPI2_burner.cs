/*
 * Burns a folder to disc through the BurnCD recorder wrapper, keeping its state in static fields
 * so that StopBurn, called from another thread, can cancel. Burn resets that state, traces every
 * recorder's name, opens the recorder for the given drive letter, adds the folder as dynamic
 * media, hooks the progress callback and runs the blocking burn.
 */
using System;
using System.Collections.Generic;
using BurnCD;
using System.IO;
using System.Diagnostics;

namespace PublicUntility
{
    public class IMAPI2_burner
    {
		private static bool _isStop = false;
        private static bool _isBurning = false;
		private static IRecorder _record = null;

        /// <summary>
        /// Returns false when no recorder matches the letter or a stop was requested before
        /// writing; otherwise it returns the recorder's own result.
        /// </summary>
        public static bool Burn(String inFolder, String letter, String volumeName, Action<object, object> callfunc)
		{
			// Resetting first keeps a stop left over from an earlier run from cancelling this one.
			_isStop = false;
			_isBurning = false;
			_record = null;

			IBurnCD burnCD = IBurnCD.CreateInstance();

			List<String> recorders = burnCD.GetRecorderList();
			for (int i = 0; i < recorders.Count; i++)
			{   //获取所有刻录机
				Trace.WriteLine("[Info] The recorder name(" + i + ") is " + recorders[i] + ".");
			}

			_record = burnCD.GetRecorder(letter);
			if (_record == null)
			{
                Trace.WriteLine("[Error] Failed to create record, letter=" + letter);
				return false;
			}

			IBurnMedia burnMedia = _record.AddMediaFile();
			burnMedia.Path = inFolder;//整合文件夹的路径
			burnMedia.Type = MediaType.BURN_MEDIA_DYNAMIC;
			_record.SetUpdate(callfunc);

			// Lets a stop requested during recorder setup cancel before writing begins. Burning is
			// marked first, so a stop that comes after the check reaches the recorder.
			_isBurning = true;
			if (_isStop)
			{
				_isBurning = false;
				return false;
			}

			bool bRet = _record.Burn(volumeName);
			_isBurning = false;

			Trace.WriteLine("[Info] Burn" + (bRet ? "Success" : "Failed"));
			return bRet;
		}

		/// <summary>
		/// The stop flag is always set, but the call reaches the recorder only while a burn is
		/// running.
		/// </summary>
		public static void StopBurn()
		{
			_isStop = true;
			if (_isBurning && _record != null)
				_record.StopBurn();
		}
    }
}
