/*
 * Carries the direction of a reorder request raised through DeviceConfigControl.Ordering: the left
 * arrow sends MoveLeft true, the right arrow MoveRight true.
 */
using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
	/// <summary>
	/// Summary description for DeviceConfigEventArgs.
	/// </summary>
	public class DeviceConfigEventArgs : EventArgs
	{
        private bool _moveLeft;
        private bool _moveRight;

		/// <summary>
		/// Leaves both directions false.
		/// </summary>
		public DeviceConfigEventArgs()
		{
		}

        public DeviceConfigEventArgs(bool moveLeft, bool moveRight)
        {
            _moveLeft = moveLeft;
            _moveRight = moveRight;
        }
 
        public bool MoveLeft
        {
            get
            {
                return _moveLeft;
            }

            set
            {
                _moveLeft = value;
            }
        }

        public bool MoveRight
        {
            get
            {
                return _moveRight;
            }

            set
            {
                _moveRight = value;
            }
        }
    }
}
