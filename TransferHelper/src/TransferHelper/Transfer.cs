/*
 * Drives a request/response protocol with a USB serial device. A caller thread builds short
 * command frames, sends them through UartDataCommunication and then blocks by polling shared
 * flags. Meanwhile a callback on the uart thread parses each incoming frame that starts with 0x5a,
 * stores its payload in mRecvDataBytes and raises the matching flag. One System.Timers.Timer
 * bounds each wait; its Elapsed handler clears mIsNotTimeout, which every WaitResponse loop
 * checks, so Connect must run before any request to open the port, wire the callback and create
 * the timer. Record reads stream payloads to a caller delegate, a firmware image goes out in
 * 16-byte packets that the device answers with checksums, and diagnostic replies that span several
 * packets are handed over through mIsHandleComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using System.IO.Ports;
using System.IO;
using System.Runtime.InteropServices;

namespace TransferHelper {
	//===================

	public class Transfer {
		//---------------------
		const long INVALID_HANDLE_VALUE = -1;
		/// <summary>
		/// Default USB identifiers passed to UsbClass; UsbClass takes them as (vid, pid, dev),
		/// while the four-argument constructor takes pid before vid.
		/// </summary>
		const string DEFAULT_PID = "5740";
		const string DEFAULT_VID = "0483";
		const string DEFAULT_DEV = "USB";
		/// <summary>
		/// File bytes carried by each image data packet; getBytesfromAddressString also uses this
		/// value as its multiplier of 16 for a hex digit shift.
		/// </summary>
		const int ONE_PACK_BUF_LEN = 16;
		/// <summary>
		/// Packet-type codes written at byte 2 of the image frame [0x01, SEND_UPDATE_IMG, type,
		/// ...].
		/// </summary>
		const byte SEND_SIZE = 0x25;
		const byte SEND_DATA = 0x26;
		const byte RESEND_DATA = 0x27;
		const byte SEND_FINISH = 0x28;
		const byte SEND_BREAK = 0x29;

		/// <summary>
		/// Result codes at byte 2 of a REC_UPDATE_IMG_INFO frame: ready for data, a packet checksum
		/// follows in bytes 3 (low) and 4 (high), or the image is accepted.
		/// </summary>
		const byte REC_START = 0x30;
		const byte REC_CHECKSUM = 0x31;
		const byte REC_COMPLETE = 0x32;

		/// <summary>
		/// Checksum mismatches tolerated before the upload gives up; at 0 the first mismatch ends
		/// the transfer and SendUpdateImage returns WRITE_FAILED.
		/// </summary>
		const int MAX_RESEND_TIMES = 0;

		/// <summary>
		/// First byte of every device frame; HandleRecvDataCallBack returns 1 for any other byte at
		/// the current index.
		/// </summary>
		const byte MAGIC_NUMBER = 0x5a;

		SerialPort				mSerialPort;
		/// <summary>
		/// Disconnect sets this to null so the next Connect builds a new one; otherwise Connect
		/// reuses it with the new port.
		/// </summary>
		UartDataCommunication 	mUartClass;
		/// <summary>
		/// Created by the first SetTimeout; one timer serves every request, enabled by SendRequset
		/// and disabled when a wait ends.
		/// </summary>
		System.Timers.Timer		mTimeOutTimer;

		/// <summary>
		/// Affects only reply parsing: in FLAG_DIAG mode the callback sets the high bit of each
		/// received id. Request frames carry their own flag byte whatever the mode.
		/// </summary>
		public Flag 	mMode = Flag.FLAG_READ;
		public bool		mIsConnected = false; // it's for multi connect-disconnect
		public UsbClass mUsbClass;

		/// <summary>
		/// Cleared by the timer's Elapsed handler and by Disconnect, reset to true by StartTimer;
		/// every WaitResponse loop stops when it turns false.
		/// </summary>
		bool 			mIsNotTimeout = true;
		/// <summary>
		/// True while no request is outstanding. SendRequset clears it and the callback sets it
		/// once the reply frame is complete; public requests return BAD_TIME while it is false.
		/// </summary>
		bool 			mIsRecvRespone = true;

		/// <summary>
		/// Payload of the last reply with the magic byte and id stripped, written on the uart
		/// thread and read by the requester after its wait.
		/// </summary>
		byte[]			mRecvDataBytes;

		/// <summary>
		/// Invoked on the uart thread with each record payload during ReadMotionRecord or
		/// ReadSleepRecord.
		/// </summary>
		CallBackFunc 	mReadRecordCallBackFunction;

		/// <summary>
		/// Set by the record read methods and cleared by the REC_COMPLETE_FLAG frame; the reader
		/// waits for it to turn false.
		/// </summary>
		bool			mIsReadingRecord = false;
		int				mCountRecords = 0;

		CallBackFunc	mSendUpdateImageCallBackFunction;

		/// <summary>
		/// isStartSend turns true on REC_START, isNeedResend marks a mismatched checksum,
		/// isSendComplete ends the upload loop on success or on too many mismatches, and reSendTime
		/// counts consecutive mismatches.
		/// </summary>
		bool			isStartSend = false;
		bool			isNeedResend = false;
		bool			isSendComplete = false;
		int				reSendTime = 0;

		/// <summary>
		/// Whole image in memory; sendedLen counts bytes confirmed by checksum and allLen is the
		/// file length.
		/// </summary>
		byte[]			fileBuf;
		long			sendedLen = 0;
		long			allLen = 0;

		/// <summary>
		/// One 19-byte frame buffer reused for the size announcement, every data packet and the
		/// finish indication.
		/// </summary>
		byte[]			sendImageData;

		/// <summary>
		/// Last percentage reported, so the progress callback fires only when the integer percent
		/// rises.
		/// </summary>
		int				sendedPercent = 0;

		/// <summary>
		/// Result byte (frame byte 2) of the last diag reply.
		/// </summary>
		int				mDiagTestResult = 0;

		/// <summary>
		/// Handshake for multi-packet diag replies: the requester clears it, and the uart thread
		/// blocks after each packet until the requester sets it again after reading mRecvDataBytes.
		/// </summary>
		bool			mIsHandleComplete = true;

		/// <summary>
		/// Selects how the callback parses a diag reply: 0 for the first packet, higher for
		/// follow-ups.
		/// </summary>
		int				mPacketIndex = 0; // it is for diag result more than 128 byte
		/// <summary>
		/// Run-in item count from the first READ_ALL_RESULT packet; the requester counts it down
		/// per stored pair, and the callback sizes each follow-up packet from what is left.
		/// </summary>
		int				mRunInItems = 0;
		//---------------------

		public Transfer(Flag mode) {
			mUsbClass = new UsbClass(DEFAULT_VID, DEFAULT_PID, DEFAULT_DEV);
			mMode = mode;
		}

		public Transfer() {
			mUsbClass = new UsbClass(DEFAULT_VID, DEFAULT_PID, DEFAULT_DEV);
			mMode = Flag.FLAG_READ;
		}

		public Transfer(Flag mode, string pid, string vid, string dev) {
			// A null in any of the three arguments replaces all three with the defaults, not only
			// the missing one.
			if(pid != null && vid != null && dev != null) {
				mUsbClass = new UsbClass(vid, pid, dev);
			} else {
				mUsbClass = new UsbClass(DEFAULT_VID, DEFAULT_PID, DEFAULT_DEV);
			}

			mMode = mode;
		}

		/// <summary>
		/// Returns false when UsbClass finds no port or the port fails to open, closing the port in
		/// that case. On success the uart thread is running and the 1 s timeout is set, and after
		/// Disconnect it can be called again.
		/// </summary>
		public bool Connect() {
			if(mUsbClass.GetDevicePort() == null) {
				return false;
			}

			mSerialPort = new SerialPort();
			mSerialPort.PortName = mUsbClass.GetDevicePort();
			mSerialPort.BaudRate = 115200;
			mSerialPort.DataBits = 8;

			try {
				if(mSerialPort.IsOpen) {
					mSerialPort.Close();
				}

				mSerialPort.Open();
				mIsConnected = true;
			} catch(Exception e) {
				if(mSerialPort.IsOpen) {
					mSerialPort.Close();
				}

				Console.WriteLine("[Connect] "+e.Message);
				return false;
			}

			// After Disconnect mUartClass is null and a new reader is built; otherwise the
			// existing reader is pointed at the new port.
			if(mUartClass == null) {
				mUartClass = new UartDataCommunication(mSerialPort);
			} else {
				mUartClass.SetSerialPort(mSerialPort);
			}

			mIsConnected = true;
			// Resets the idle flag so a request left unanswered before reconnecting does not make
			// every call return BAD_TIME.
			mIsRecvRespone = true; // set the recv relax status.

			Console.WriteLine("[Connect] Connect Successfully");

			if(mUartClass != null) {
				mUartClass.handleRecvDataCB = new UartDataCommunication.HandleRecvDataCallBack(HandleRecvDataCallBack);
				mUartClass.StartThread();
			}

			// Requests need Connect first: before it mUartClass is null and there is no timer to
			// bound the wait.
			SetTimeout(1000); // set time out to 1s
			return true;
		}

		/// <summary>
		/// Closes the port and stops the reader if the owner never called Disconnect.
		/// </summary>
		~Transfer() {
			Disconnect();
		}

		/// <summary>
		/// Raised on a thread-pool thread at each interval while enabled; it only clears the flag,
		/// and waiting loops notice it within their poll interval.
		/// </summary>
		private void TimeoutEventHandle(Object source, ElapsedEventArgs e) {
			mIsNotTimeout = false;
			Console.WriteLine("[Timeout Event Handle] Timeout !!!");
		}

		/// <summary>
		/// Disabling and then enabling restarts the interval, which the record handlers use to give
		/// each record a fresh window. Either way mIsNotTimeout returns to true, so a timeout that
		/// fired after the reply is forgotten; before Connect there is no timer and nothing
		/// happens.
		/// </summary>
		private void StartTimer(bool b) {
			if(mTimeOutTimer == null) {
				return;
			}

			mTimeOutTimer.Enabled = b;
			mIsNotTimeout = true; // the global status is available
		}

		/// <summary>
		/// Clearing mIsConnected ends the callback's byte waits and the image upload wait. Clearing
		/// mIsNotTimeout ends any WaitResponse loop, which then reports TIME_OUT; errors from Close
		/// are logged, not thrown.
		/// </summary>
		public void Disconnect() {
			try {
				mIsConnected = false;
				if(mSerialPort != null && mSerialPort.IsOpen) {
					mSerialPort.Close();
				}
			} catch(Exception e) {
				Console.WriteLine("[Disconnect] "+e.Message);
			}

			if(mUartClass != null) {
				mUartClass.Disconnect();
				mUartClass = null;
			}

			if(mTimeOutTimer != null) {
				mTimeOutTimer.Stop();
			}

			if(mIsNotTimeout) {
				mIsNotTimeout = false;
			}
		}

		// send a request packet to device
		public int SendBytes(byte[] data, int len) {
			mUartClass.SendData(data, len);

			return 0;
		}

		// send a request packet to device, the response comes by callback event
		private int SendRequset(byte[] data, int len) {
			// The timer and the pending flag are set before the bytes go out. If the flag were
			// cleared after sending, a fast reply that had already set it true would be
			// overwritten, and the wait would run into the timeout.
			StartTimer(true); // start timer
			mIsRecvRespone = false;
			mUartClass.SendData(data, len);

			return 0;
		}

		// wait the request result response from device
		// If wait successfully, return 0, other value is error cause
		private int WaitResponse() {
			// On timeout the pending flag is set back to true so the next request is not refused
			// with BAD_TIME.
			int result = WaitResponse(true, ref mIsRecvRespone);

			if(!mIsRecvRespone) {
				mIsRecvRespone = true; // restore value
			}

			return result;
		}

		/// <summary>
		/// Waits for waitFlag to become true, polling every 10 ms until the timer clears
		/// mIsNotTimeout. It then stops the timer, which also resets mIsNotTimeout, and returns
		/// TIME_OUT or HANDLE_SUCCESS.
		/// </summary>
		private int WaitResponse(ref bool waitFlag) {
			bool isWait = WaitBool(true, ref waitFlag, ref mIsNotTimeout);
			StartTimer(false);

			if(!isWait) {
				return (int)Err.TIME_OUT; // Timeout
			}

			return (int)Err.HANDLE_SUCCESS;
		}

		/// <summary>
		/// Same wait with a poll interval in milliseconds chosen by the caller.
		/// </summary>
		private int WaitResponse(ref bool waitFlag, int interval) {
			bool isWait = WaitBool(true, ref waitFlag, ref mIsNotTimeout, interval);
			StartTimer(false);

			if(!isWait) {
				return (int)Err.TIME_OUT; // Timeout
			}

			return (int)Err.HANDLE_SUCCESS;
		}

		/// <summary>
		/// Same wait for an arbitrary expected value; the record reads pass false to wait for
		/// mIsReadingRecord to clear.
		/// </summary>
		private int WaitResponse(bool expected, ref bool waitFlag) {
			bool isWait = WaitBool(expected, ref waitFlag, ref mIsNotTimeout);
			StartTimer(false);

			if(!isWait) {
				return (int)Err.TIME_OUT; // Timeout
			}

			return (int)Err.HANDLE_SUCCESS;
		}

		/// <summary>
		/// The first call creates the timer with AutoReset, so it fires at every interval while
		/// enabled; later calls only change Interval. Both paths leave the timer off until
		/// SendRequset turns it on, and both return 1.
		/// </summary>
		public int SetTimeout(int timeout) {
			Console.WriteLine("[Set Timeout] Now time out = {0} ms", timeout);
			if(mTimeOutTimer == null) {
				mTimeOutTimer = new System.Timers.Timer(timeout);

				ElapsedEventHandler timeHandle = new ElapsedEventHandler(TimeoutEventHandle);
				GC.KeepAlive(timeHandle);
				mTimeOutTimer.Elapsed += timeHandle;

				mTimeOutTimer.AutoReset = true;
			} else {
				mTimeOutTimer.Interval = timeout;
			}

			mTimeOutTimer.Enabled = false;

			return 1;
		}

		//============= handle recv data methods ==============//

		// a callback from uart thread
		private int HandleRecvDataCallBack(ref byte[] recvBuf, ref int currentIndex, ref int handleLeft) {
			int handleIndex = currentIndex;

			byte mag = recvBuf[handleIndex];
			if(mag != MAGIC_NUMBER) {
				return 1; // not we want
			}

			// The magic byte and the id must both be present before the id can be read.
			Wait(2, ref handleLeft, ref mIsConnected); // wait for 2 bytes

			byte msgId = mUartClass.GetRecvByte(handleIndex+1);
			// Diag requests send their id with the high bit cleared; setting it here lets a reply
			// id such as 0x06 match 0x86, START_TEST_LED.
			if(mMode == Flag.FLAG_DIAG) {
				msgId |= 0x80;
			}

			int waitNum = 0;

			switch(msgId) {

				case (byte)MessageId.READ_DEVICE_INFO:
				{
					// DEVICE_INFO_LEN (24) counts the whole frame, so the payload copied from
					// offset 2 is 22 bytes, which ReadDeviceInfo parses.
					waitNum = (int)ResultLen.DEVICE_INFO_LEN;
					Wait(waitNum, ref handleLeft, ref mIsConnected);
					mRecvDataBytes = mUartClass.GetRecvBytes(handleIndex+2, waitNum-2); // skip 0x5a, msg id
					mIsRecvRespone = true;

				} break;

				case (byte)MessageId.READ_USER_INFO:
				{
					// 10-byte frame, leaving 8 payload bytes for ReadUserInfo.
					waitNum = (int)ResultLen.USER_INFO_LEN;
					Wait(waitNum, ref handleLeft, ref mIsConnected);
					mRecvDataBytes = mUartClass.GetRecvBytes(handleIndex+2, waitNum-2);
					mIsRecvRespone = true;

				} break;

				case (byte)MessageId.REC_WRITE_USER_INFO_RESULT:
				case (byte)MessageId.REC_VERIFY_MR_RESULT:
				case (byte)MessageId.REC_VERIFY_SR_RESULT:
				case (byte)MessageId.REC_WRITE_RTC_RESULT:
				case (byte)MessageId.REC_WRITE_DAYLY_TARGET_RESULT:
				{
					// Write results come as [0x5a, id, status]; the single status byte becomes
					// mRecvDataBytes, and callers read 1 as success and 0 as failure.
					waitNum = 3;
					Wait(waitNum, ref handleLeft, ref mIsConnected);
					byte[] dst = new byte[1];
					dst[0] = mUartClass.GetRecvByte(handleIndex+2);
					mRecvDataBytes = dst;
					mIsRecvRespone = true;

				} break;

				case (byte)MessageId.READ_RECORD_MOTION:
				{
					// The timer is stopped while the 19-byte frame is collected and restarted
					// afterwards, so the timeout measures the gap between records, not the whole
					// stream. It restarts before the callback runs on this thread, so time spent
					// in the callback counts against the timeout; 17 payload bytes are passed on.
					StartTimer(false); // stop timer while read a readcord
					waitNum = (int)ResultLen.RECORD_MOTION_LEN;
					Wait(waitNum, ref handleLeft, ref mIsConnected);
					byte[] dst = mUartClass.GetRecvBytes(handleIndex+2, waitNum-2);

					mCountRecords += 1;
					mIsReadingRecord = true; // set to reading record status

					StartTimer(true); // restart timer
					if(mReadRecordCallBackFunction != null) {
						mReadRecordCallBackFunction(dst);
					} else {
						Console.WriteLine("[Read Record] ReadRecordCallBackFunction = " + mReadRecordCallBackFunction);
					}
				} break;

				case (byte)MessageId.READ_RECORD_SLEEP:
				{
					// Same as the motion case with 9-byte frames, passing 7 payload bytes.
					StartTimer(false);
					waitNum = (int)ResultLen.RECORD_SLEEP_LEN;
					Wait(waitNum, ref handleLeft, ref mIsConnected);
					byte[] dst = mUartClass.GetRecvBytes(handleIndex+2, waitNum-2);

					mCountRecords += 1;
					mIsReadingRecord = true; // set to reading record status

					StartTimer(true);
					if(mReadRecordCallBackFunction != null) {
						mReadRecordCallBackFunction(dst);
					} else {
						Console.WriteLine("[Read Record] ReadRecordCallBackFunction = " + mReadRecordCallBackFunction);
					}

				} break;

				case (byte)MessageId.REC_COMPLETE_FLAG:
				{
					// The frame is only [0x5a, 0x0b]. Clearing mIsReadingRecord releases the
					// record reader, and setting mIsRecvRespone returns the object to idle.
					waitNum = 2;
					Wait(waitNum, ref handleLeft, ref mIsConnected);
					StartTimer(false);
					Console.WriteLine("[Handle Recv Data] Recv a Complete Flag");

					if(mIsReadingRecord) {
						mIsReadingRecord = false;
					}

					mIsRecvRespone = true;

				} break;

				case (byte)MessageId.REC_UPDATE_IMG_INFO:
				{
					waitNum = 3;
					Wait(waitNum, ref handleLeft, ref mIsConnected, 1); // wait for cpu to write or read flash 
					byte result = mUartClass.GetRecvByte(handleIndex+2);
					// After REC_START the first data packet is sent from this uart thread, and
					// each later packet is sent here in reply to the previous checksum, so the
					// upload runs without the SendUpdateImage thread.
					if(result == REC_START) {
						isStartSend = true;
						SendOnePackImageData(); // start to send for the first time
					} else {
						StartTimer(false);
						if(result == REC_CHECKSUM) { // Send Size Confirm
							waitNum = 5;
							Wait(waitNum, ref handleLeft, ref mIsConnected, 1); // wait for cpu to write or read flash 

							// Checksum is little-endian, byte 3 low and byte 4 high, and is
							// compared with the sum of all 19 bytes just sent, header included.
							// Example: header 0x01+0x0c+0x26 = 51 plus sixteen data bytes of 0x10
							// (256) gives 307 = 0x0133, so the device should send 0x33 then 0x01.
							int checkSum = (mUartClass.GetRecvByte(handleIndex+4) << 8) | mUartClass.GetRecvByte(handleIndex+3);

							if(GetChecksum(sendImageData, 0, 19) != checkSum) {
								++reSendTime;
								isNeedResend = true;
								// With MAX_RESEND_TIMES at 0 this holds on the first mismatch;
								// isNeedResend stays true, so SendUpdateImage returns
								// WRITE_FAILED.
								if(reSendTime > MAX_RESEND_TIMES) { // Time out, we try to exit the loop
									isSendComplete = true;
								}
							} else {
								// A short last packet counts its own bytes, so the percent ends at 100.
								sendedLen += Math.Min(ONE_PACK_BUF_LEN, allLen - sendedLen);
								// Example: a 40-byte file advances sendedLen to 16, 32 and 40,
								// reporting 40, 80 and 100 percent.
								reSendTime = 0;
								isNeedResend = false;

								// send callback to UI with persent
								if(mSendUpdateImageCallBackFunction != null && sendedPercent < sendedLen*100/allLen) {
									sendedPercent = (int)(sendedLen*100/allLen);
									mSendUpdateImageCallBackFunction(BitConverter.GetBytes(sendedPercent));
									if(sendedPercent >= 100) {
										sendedPercent = 0;
									}
								}

							}

							// Not send all, send a next pack automatically
							if(sendedLen < allLen) {
								SendOnePackImageData();
							} else { // send all
								isSendComplete = true;
							}

						} else if(result == REC_COMPLETE) {
							// REC_COMPLETE answers the finish indication and releases the last
							// WaitResponse in SendUpdateImage.
							mIsRecvRespone = true;
						}
					}

				} break;


				case (byte)DiagMessageId.READ_ALL_RESULT:
					// The first packet holds an 8-byte head in which byte 2 is the result, bytes 4
					// to 6 the time and byte 7 the item count, followed by two bytes per item up
					// to 6 items. Copying from offset 4 keeps time, count and pairs. Example: 3
					// items make a 14-byte frame, and 10 bytes are kept.
					if(mPacketIndex == 0) {
						waitNum = 8;
						Wait(waitNum, ref handleLeft, ref mIsNotTimeout);
						mDiagTestResult = mUartClass.GetRecvByte(handleIndex+2);

						mRunInItems = mUartClass.GetRecvByte(handleIndex+7);
						if(mRunInItems >= 6) {
							waitNum = (int)DiagResultLen.READ_ALL_RESULT_HEAD + 12;
						} else {
							waitNum = (int)DiagResultLen.READ_ALL_RESULT_HEAD + mRunInItems*2;

						}

						Wait(waitNum, ref handleLeft, ref mIsNotTimeout);
						mRecvDataBytes = mUartClass.GetRecvBytes(handleIndex+4, waitNum - 4);

					} else if(mPacketIndex > 0) {
						// Follow-up packets are [0x5a, id, pairs], up to 9 pairs, sized from
						// mRunInItems as the requester left it. Example: with 8 items, 6 come
						// first, and the 2 left give a 6-byte frame with 4 bytes kept.
						mIsHandleComplete = false;
						
						if(mRunInItems >= 9) {
							waitNum = 2 + 18;
						} else {
							waitNum = 2 + mRunInItems*2;
						}

						Wait(waitNum, ref handleLeft, ref mIsNotTimeout);
						mRecvDataBytes = mUartClass.GetRecvBytes(handleIndex+2, waitNum - 2);
					}

					mIsRecvRespone = true;

					// Blocks the uart thread until the requesting side sets mIsHandleComplete. The
					// timer is left to the reader, which re-arms it for the next packet.
					WaitBool(true, ref mIsHandleComplete, ref mIsConnected);

					break;

				case (byte)DiagMessageId.READ_DEVICE_INFO:
					if(mPacketIndex == 0) {
						waitNum = (int)DiagResultLen.DEIVE_SN + (int)DiagResultLen.DIAG_VERSION + 3;
						Wait(waitNum, ref handleLeft, ref mIsNotTimeout);

						mDiagTestResult = mUartClass.GetRecvByte(handleIndex+2);

					} else if(mPacketIndex == 1) {
						mIsHandleComplete = false;

						waitNum = (int)DiagResultLen.BLE_MAC_ADDRESS + 3;
						Wait(waitNum, ref handleLeft, ref mIsNotTimeout);

						mDiagTestResult = mUartClass.GetRecvByte(handleIndex+2);

					}

					mRecvDataBytes = mUartClass.GetRecvBytes(handleIndex+3, waitNum - 3);

					mIsRecvRespone = true;

					// Blocks like the READ_ALL_RESULT case until the requester has read this
					// packet.
					WaitBool(true, ref mIsHandleComplete, ref mIsConnected);
					break;

				case (byte)DiagMessageId.START_RUN_IN:
				case (byte)DiagMessageId.START_TEST_G_SENSOR:
				case (byte)DiagMessageId.WRITE_BT_RESULT:
				case (byte)DiagMessageId.START_TEST_NOR_FLASH:
				case (byte)DiagMessageId.START_TEST_LED:
				case (byte)DiagMessageId.START_TEST_VIRBRATOR:
				case (byte)DiagMessageId.START_TEST_RTC:
				case (byte)DiagMessageId.START_TEST_CHARING:
				case (byte)DiagMessageId.START_TEST_MEMORY:
				case (byte)DiagMessageId.START_TEST_CPU_FLSH:
				case (byte)DiagMessageId.START_TEST_EEPROM:
				case (byte)DiagMessageId.WRITE_DEVICE_ID:
				case (byte)DiagMessageId.WRITE_MAC_ADDRESS:
				case (byte)DiagMessageId.WRITE_RUN_IN_TIME:
				case (byte)DiagMessageId.CLEAR_ALL_RESULT:

						// Single diag tests and writes answer [0x5a, id, result]; the result byte
						// goes to mDiagTestResult for the caller.
						waitNum = 3;
						Wait(waitNum, ref handleLeft, ref mIsNotTimeout);
						mDiagTestResult = mUartClass.GetRecvByte(handleIndex+2);

						mIsRecvRespone = true;

						break;

				default:
					break;
			}

			// The value returned is the frame length this handler waited for, or 0 when the id
			// matched no case.
			return waitNum;
		}

		// for read device info
		public int ReadDeviceInfo(ref DeviceInfo devInfo)
		{
			// BAD_TIME means a previous request is still outstanding.
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			byte[] bBuf = new byte[2];
			int buflen = 2;
			// Request frame [0x00, 0x01]; only TIME_OUT is checked, so any other wait result is
			// success.
			bBuf[0] = (byte)Flag.FLAG_READ;
			bBuf[1] = (byte)MessageId.READ_DEVICE_INFO;

			SendRequset(bBuf, buflen);
			int ret = WaitResponse();
			if(ret == (int)Err.TIME_OUT) {
				Console.WriteLine("[Read Device Info] " + GetErrString((Err)ret));
				return ret;
			}

			devInfo.deviceId = new string(getCharsfromBytes(mRecvDataBytes, 0, 12));
			devInfo.powerPercent = mRecvDataBytes[12];
			devInfo.timeStamp = getSubBytesfromBytes(mRecvDataBytes, 13, 5);
			devInfo.version = new string(getSoftVerfromBytes(mRecvDataBytes, 18, 4));

			return ret;
		}

		// for read user info
		public int ReadUserInfo(ref UserInfo userInfo) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			byte[] bBuf = new byte[2];
			int buflen = 2;
			bBuf[0] = (byte)Flag.FLAG_READ;
			bBuf[1] = (byte)MessageId.READ_USER_INFO;

			SendRequset(bBuf, buflen);
			int ret = WaitResponse();
			if(ret == (int)Err.TIME_OUT) {
				Console.WriteLine("[Read User Info] " + GetErrString((Err)ret));
				return ret;
			}

			// Little-endian shorts: bytes 0xAA 0x00 give a height of 170.
			userInfo.height = (short)getIntfromBytes(mRecvDataBytes, 0, 2); // h, w, a, s, t
			userInfo.weight = (short)getIntfromBytes(mRecvDataBytes, 2, 2);
			userInfo.age = (short)getIntfromBytes(mRecvDataBytes, 4, 2);
			userInfo.sex = mRecvDataBytes[6];
			userInfo.timeZone = mRecvDataBytes[7];
			// The device stores the zone offset by 12, so a byte of 4 becomes -8.
			userInfo.timeZone = (short)(userInfo.timeZone - 12);// timeZone's range (-12, +12)

			return ret;
		}
		// for read motion record
		public int ReadMotionRecord(byte[] time, CallBackFunc callBackFunc)
		{
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int buflen = 7;
			byte[] bBuf = new byte[buflen];
			bBuf[0] = (byte)Flag.FLAG_READ;
			bBuf[1] = (byte)MessageId.READ_RECORD_MOTION;

			// time must hold at least 5 bytes or Array.Copy throws; they are sent as frame bytes 2
			// to 6.
			Array.Copy(time, 0, bBuf, 2, 5);

			mReadRecordCallBackFunction = callBackFunc;

			// Count and flag are set before sending, because record frames can be handled on the
			// uart thread as soon as the request is out.
			mCountRecords = 0;
			mIsReadingRecord = true;

			SendRequset(bBuf, buflen);
			int result = (int)Err.HANDLE_SUCCESS;
	
			// The wait lasts until REC_COMPLETE_FLAG arrives; since each record restarts the
			// timer, only a gap longer than the timeout ends it early.
			if(WaitResponse(false, ref mIsReadingRecord) != (int)Err.HANDLE_SUCCESS) { // false is mean wait mIsReadingRecord set to flase
				result = (int)Err.TIME_OUT;
				Console.WriteLine("[Read Motion Record] " + GetErrString((Err)result));
				mIsRecvRespone = true; // restore value, as WaitResponse() does
				return result;
			}

			Console.WriteLine("[Read Motion Record] Read {0} Records", mCountRecords);
			return result;
		}
		// for read sleep record
		public int ReadSleepRecord(byte[] time, CallBackFunc callBackFunc)
		{
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int buflen = 7;
			byte[] bBuf = new byte[buflen];
			bBuf[0] = (byte)Flag.FLAG_READ;
			bBuf[1] = (byte)MessageId.READ_RECORD_SLEEP;

			// Same flow as ReadMotionRecord with the sleep record id; records arrive as 7-byte
			// payloads.
			Array.Copy(time, 0, bBuf, 2, 5);

			mReadRecordCallBackFunction = callBackFunc;

			mIsReadingRecord = true;
			mCountRecords = 0;

			SendRequset(bBuf, buflen);
			int result = (int)Err.HANDLE_SUCCESS;
			if(WaitResponse(false, ref mIsReadingRecord) != (int)Err.HANDLE_SUCCESS) { // false is mean wait mIsReadingRecord set to flase
				result = (int)Err.TIME_OUT;
				Console.WriteLine("[Read Sleep Record] " + GetErrString((Err)result));
				mIsRecvRespone = true; // restore value, as WaitResponse() does
				return result;
			}

			Console.WriteLine("[Read Sleep Record] Read {0} Records", mCountRecords);
			return result;
		}
		// for send updatefile
		//将要发包和发包逻辑先计算好放在缓冲区里，接收到SEND指令时一直发送单包
		public int SendUpdateImage(string filePath, CallBackFunc callBackFunc) 
		{
			// Progress and mismatch counters are reset even when the BAD_TIME check below refuses
			// the call.
			sendedPercent = 0;
			reSendTime = 0;
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			try {
				FileInfo f = new FileInfo(filePath);
				// The whole file is read into fileBuf; any failure opening or reading it returns
				// OFILE_FAILED before anything is sent.
				allLen = f.Length; // actual length
				FileStream fs = new FileStream(filePath, FileMode.Open);
				fileBuf = new byte[allLen];
				fs.Read(fileBuf, 0, (int)allLen);
				fs.Close();//关闭文件流对象
			} catch(Exception e) {
				Console.WriteLine(e.Message);
				return (int)Err.OFILE_FAILED; // we can not open the file
			}

			mSendUpdateImageCallBackFunction = callBackFunc;

			// Send the package size
			sendImageData = new byte[1+1+1+4+12]; // length, op id, packet type, 4 byte file length + 12 bytes device id
			int index = 0;
			sendImageData[index++] = 0x01;
			sendImageData[index++] = (byte)MessageId.SEND_UPDATE_IMG;
			sendImageData[index++] = SEND_SIZE; // no trans the dev id

			// File length is written little-endian into bytes 3 to 6; 70000 = 0x00011170 becomes
			// 70 11 01 00.
			sendImageData[index+3] = (byte)(0xff & (allLen >> 24));
			sendImageData[index+2] = (byte)(0xff & (allLen >> 16));
			sendImageData[index+1] = (byte)(0xff & (allLen >> 8));
			sendImageData[index+0] = (byte)(0xff & (allLen));
			index += 4;

			Console.WriteLine("[Send Update Image] File Path = " + filePath + ", Length = " + allLen);

			isStartSend = false;
			// Cleared before the start indication: the receive callback may send and confirm every
			// packet before the wait below returns.
			isSendComplete = false;
			isNeedResend = false;
			// Only the first 7 bytes go out, [0x01, 0x0c, 0x25, length]; the remaining 12 bytes of
			// the buffer later carry packet data.
			SendRequset(sendImageData, index); // send start indication

			sendedLen = 0;
			// Returns once REC_START sets isStartSend; by then the callback has already sent the
			// first data packet.
			int result = WaitResponse(ref isStartSend);
			if(result == (int)Err.TIME_OUT) {
				Console.WriteLine("[Send Update Image] " + GetErrString((Err)result));
				mIsRecvRespone = true; // restore value
				return result;
			}

			// Start to recv the pack index, data, and check sum
			Console.WriteLine("[Send Update Image] Start send update image");

			// t0 and t1 only feed the elapsed-time log; the 1900 base cancels out.
			double t0 = (DateTime.Now - DateTime.Parse("1900-01-01")).TotalMilliseconds;
			// No timeout applies here: it polls every 100 ms until the packet chain ends and
			// leaves early only on disconnect, returning NO_CONNECTION.
			if(!WaitBool(true, ref isSendComplete, ref mIsConnected, 100)) {
				Console.WriteLine("[Send Update Image] Disconnect device, break the transfer");
				return (int)Err.NO_CONNECTION;
			}

			// isNeedResend tells a chain that ended on checksum mismatch from one that confirmed
			// every byte.
			if(isNeedResend) {
				result = (int)Err.WRITE_FAILED;
				Console.WriteLine("[Send Update Image] Re-send times is Max" + GetErrString(Err.TIME_OUT));
				mIsRecvRespone = true; // restore value
				return result;
			}

			Console.WriteLine("[Send Update Image] Send Finish Indication");
			// Bytes 0 and 1 still hold 0x01 and SEND_UPDATE_IMG, so the 3-byte finish frame is
			// [0x01, 0x0c, 0x28].
			index = 1;
			sendImageData[index+1] = SEND_FINISH;
			SendRequset(sendImageData, index+2);

			// A missing complete flag is only logged; the method still returns HANDLE_SUCCESS.
			if(WaitResponse() != (int)Err.HANDLE_SUCCESS) {
				Console.WriteLine("[Send Update Image] Miss Complete Flag");
			} else {
				Console.WriteLine("[Send Update Image] Recv Complete Flag");
			}

			double t1 = (DateTime.Now - DateTime.Parse("1900-01-01")).TotalMilliseconds;
			Console.WriteLine("[Send Update Image] Spend time : {0} ms", t1-t0);

			return (int)Err.HANDLE_SUCCESS;
		}

		/// <summary>
		/// Runs on the uart thread from the callback. The 16 data bytes are zeroed first so a short
		/// last packet is padded, and 19 bytes are sent even then. Example: for a 40-byte file the
		/// third packet copies 8 bytes and leaves bytes 11 to 18 zero.
		/// </summary>
		private void SendOnePackImageData() {
			if(reSendTime > 0) {
				sendImageData[2] = RESEND_DATA;
				Console.WriteLine("[Send Update Image] Re-send : " + reSendTime);
				return;

			} else {
				try {
					Array.Clear(sendImageData, 3, ONE_PACK_BUF_LEN); // clear the fill buf
					sendImageData[2] = SEND_DATA;
					if(allLen - sendedLen >= ONE_PACK_BUF_LEN) {
						Array.Copy(fileBuf, sendedLen, sendImageData, 3, ONE_PACK_BUF_LEN);
					} else {
						Array.Copy(fileBuf, sendedLen, sendImageData, 3, allLen - sendedLen);
					}
				} catch(Exception e) {
					// A copy failure is logged and the packet is still sent.
					Console.WriteLine(e.Message);
				}
			}

			SendRequset(sendImageData, 3+ONE_PACK_BUF_LEN);
		}

		// checksum
		private int GetChecksum(byte[] data, int index, int len) {
			int checksum = 0;
			for(int i = index; i < len; ++i) {
				checksum += data[i];
			}

			return checksum;
		}

		//===============================//

		// for write user info
		public int WriteUserInfo(UserInfo userInfo) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int result = 0;
			byte[] bBuf = new byte[10];

			// Frame [0x01, 0x02, height, weight, age as little-endian pairs, sex, zone+12]; height
			// 170 gives AA 00, and a zone of -5 is sent as 7.
			bBuf[0] = (byte)Flag.FlAG_WRITE;
			bBuf[1] = (byte)MessageId.WRITE_USER_INFO;

			bBuf[3] = (byte)(userInfo.height >> 8 & 0xff);
			bBuf[2] = (byte)(userInfo.height & 0xff);

			bBuf[5] = (byte)(userInfo.weight >> 8 & 0xff);
			bBuf[4] = (byte)(userInfo.weight & 0xff);

			bBuf[7] = (byte)(userInfo.age >> 8 & 0xff);
			bBuf[6] = (byte)(userInfo.age & 0xff);

			bBuf[8] = (byte)(userInfo.sex & 0xff);
			bBuf[9] = (byte)(userInfo.timeZone + 12 & 0xff); // timeZone's range (-12, +12)

			SendRequset(bBuf, bBuf.Length);

			result = WaitResponse();
			if(result == (int)Err.TIME_OUT) {
				Console.WriteLine("[Write User Info] " + GetErrString(Err.TIME_OUT));
				return result;
			}

			// Status byte 0 means WRITE_FAILED and 1 means HANDLE_SUCCESS; any other value gives
			// UNKNOW_RESULT.
			if(mRecvDataBytes[0] == 0x00) {
				return (int)Err.WRITE_FAILED;
			} else if(mRecvDataBytes[0] == 0x01) {
				return (int)Err.HANDLE_SUCCESS;
			}

			return (int)Err.UNKNOW_RESULT;
		}
		// for write dayly target
		public int WriteDaylyTarget(int steps) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			// BitConverter follows machine byte order; on a little-endian machine 10000 is sent as
			// 10 27 00 00 in a 6-byte frame.
			byte[] tmp = BitConverter.GetBytes(steps); // convert a int to int arr
			int bufLen = 2 + tmp.Length;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FlAG_WRITE;
			bBuf[1] = (byte)MessageId.WRITE_DAYLY_TARGET;
			Array.Copy(tmp, 0, bBuf, 2, tmp.Length);

			SendRequset(bBuf, bBuf.Length);

			int result = WaitResponse();
			if(result == (int)Err.TIME_OUT) {
				Console.WriteLine("[Write Dadly Target] " + GetErrString(Err.TIME_OUT));
				return result;
			}

			if(mRecvDataBytes[0] == 0x00) {
				return (int)Err.WRITE_FAILED;
			} else if(mRecvDataBytes[0] == 0x01) {
				return (int)Err.HANDLE_SUCCESS;
			}

			return (int)Err.UNKNOW_RESULT;
		}
		// for write rtc
		public int WriteRTC(byte[] timestamp) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int bufLen = 2 + 5;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FlAG_WRITE;
			bBuf[1] = (byte)MessageId.WRITE_RTC;
			// Copies at most 5 timestamp bytes; a shorter array leaves the rest zero and extra
			// bytes are ignored.
			Array.Copy(timestamp, 0, bBuf, 2, timestamp.Length > 5 ? 5 : timestamp.Length);

			SendRequset(bBuf, bBuf.Length);

			int result = WaitResponse();
			if(result == (int)Err.TIME_OUT) {
				Console.WriteLine("[Write RTC] " + GetErrString(Err.TIME_OUT));
				return result;
			}

			if(mRecvDataBytes[0] == 0x00) {
				return (int)Err.WRITE_FAILED;
			} else if(mRecvDataBytes[0] == 0x01) {
				return (int)Err.HANDLE_SUCCESS;
			}

			return (int)Err.UNKNOW_RESULT;
		}

		/// <summary>
		/// Frame [0xc8, id without its high bit, 0]; in every diag request byte 2 equals the count
		/// of bytes that follow. START_TEST_LED 0x86 goes out as 0x06. The device result goes to
		/// result and the return value is an Err code.
		/// </summary>
		public int DiagTestOneItem(ref int result, DiagMessageId msgId) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int bufLen = 3;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)msgId & ~0x80);
			bBuf[2] = 0x00;

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Diag Test] Test Id = " + msgId + " : " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			result = mDiagTestResult;

			return (int)Err.HANDLE_SUCCESS;
		}

		/// <summary>
		/// Frame [0xc8, 0x04, 1, btRet].
		/// </summary>
		public int DiagTestWriteBTResult(ref int result, byte btRet) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int bufLen = 4;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.WRITE_BT_RESULT & ~0x80);
			bBuf[2] = 0x01;
			bBuf[3] = btRet;

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Write BT Result] " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			result = mDiagTestResult;

			return (int)Err.HANDLE_SUCCESS;
		}

		/// <summary>
		/// Frame [0xc8, 0x03, 1, subItem].
		/// </summary>
		public int DiagTestGSensor(ref int result, GSensorSubItem subItem) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			int bufLen = 4;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.START_TEST_G_SENSOR & ~0x80);
			bBuf[2] = 0x01;
			bBuf[3] = (byte)subItem;

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Diag Test GSenor] SubItem Id = " + subItem + " : " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			result = mDiagTestResult;

			return (int)Err.HANDLE_SUCCESS;
		}

		public int DiagTestReadDeviceInfo(ref DiagDeviceInfo devInfo) 
		{
			// Refuses only when a request is outstanding and no multi-packet read holds the
			// handshake.
			if(!mIsRecvRespone && mIsHandleComplete) {
				return (int)Err.BAD_TIME;
			}

			int bufLen = 3;
			byte[] bBuf = new byte[bufLen];

			bBuf[2] = 0x00;
			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.READ_DEVICE_INFO & ~0x80);

			mIsHandleComplete = false;
			mPacketIndex = 0;

			SendRequset(bBuf, bufLen);
			int wait = WaitResponse();

			// Set before the uart thread is released, so the callback parses the next packet as
			// the MAC packet.
			mPacketIndex = 1;
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Read Device Info] " + GetErrString(Err.TIME_OUT) + " IN Read Deive SN and Diag Version");
				return wait;
			}

			// Serial bytes become 12 raw chars; the two version chars are joined by a dot, so '1'
			// and '3' give "1.3".
			devInfo.deviceId = new string(getCharsfromBytes(mRecvDataBytes, 0, (int)DiagResultLen.DEIVE_SN));
			devInfo.diagVersion = new string(getDiagVerfromBytes(mRecvDataBytes, 12, (int)DiagResultLen.DIAG_VERSION));

			// The reply comes in two packets. Clearing mIsRecvRespone starts the second wait, and
			// setting mIsHandleComplete releases the uart thread blocked after the first packet.
			// The timer, stopped by the first wait, runs again for the second.
			mIsRecvRespone = false;
			mIsHandleComplete = true;
			StartTimer(true);

			wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Read Device Info] " + GetErrString(Err.TIME_OUT) + " IN Read MAC address");
				return wait;
			}

			// Six MAC bytes become 12 uppercase hex digits; 0xA1 gives "A1".
			devInfo.address = new string(getDevIdfromBytes(mRecvDataBytes, 0, (int)DiagResultLen.BLE_MAC_ADDRESS));

			// Releases the uart thread blocked after the second packet.
			mIsHandleComplete = true;

			return (int)Err.HANDLE_SUCCESS;
		}

		public int DiagSetRunInTime(byte hour, byte minute) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			// Frame [0xc8, 0x0f, 2, hour, minute]; the device result byte is not returned.
			int bufLen = 5;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.WRITE_RUN_IN_TIME & ~0x80);
			bBuf[2] = 0x02;
			bBuf[3] = hour;
			bBuf[4] = minute;

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Set Run In Time] " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			return (int)Err.HANDLE_SUCCESS;
		}

		public int DiagTestRunIn() {
			int result = 0;

			// Wrapper that discards the device result and returns only the Err code.
			return DiagTestOneItem(ref result, DiagMessageId.START_RUN_IN);
		}

		public int DiagTestReadAllRunInResult(ref byte[] time, ref Dictionary<byte, byte> resultMap) {
			// Refuses only when a request is outstanding and a multi-packet read is still in
			// progress.
			if(!mIsRecvRespone && !mIsHandleComplete) {
				return (int)Err.BAD_TIME;
			}

			int bufLen = 3;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.READ_ALL_RESULT & ~0x80);
			bBuf[2] = 0x00; // time no need to convert

			mPacketIndex = 0;
			mIsHandleComplete = false;

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Read Run In Result] " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			// The first 3 payload bytes are the time; byte 3 is the item count, and pairs start at
			// offset 4.
			time = getSubBytesfromBytes(mRecvDataBytes, 0, 3);

			Console.WriteLine("[Read Run In Result] Recv {0} Items", mRunInItems);
			try {
				// The bound Length-5 stops at the last full pair: 3 items give Length 10, so i
				// runs 0, 2, 4. A repeated item id makes Dictionary.Add throw, which ends the read
				// with UNDEFINE_ERR and releases the uart thread.
				for(int i = 0; i < mRecvDataBytes.Length-5; i+=2) {

					resultMap.Add(mRecvDataBytes[4+i], mRecvDataBytes[5+i]); 
					// The count must be lowered before the uart thread is released, because the
					// callback sizes the next packet from it.
					mRunInItems--;
				}
			} catch(Exception e) {
				Console.WriteLine("[Read Run In Result] " + e.Message);
				mIsHandleComplete = true;

				return (int)Err.UNDEFINE_ERR;
			}

			// Continue to recv
			while(mRunInItems > 0) {
				// Order matters: the index and pending flag are prepared, then setting
				// mIsHandleComplete releases the uart thread to parse the next packet, and the
				// timer is armed for the wait.
				mPacketIndex++;
				mIsRecvRespone = false;
				mIsHandleComplete = true;
				StartTimer(true);
				wait = WaitResponse();
				if(wait == (int)Err.TIME_OUT) {
					Console.WriteLine("[Read Run In Result] " + GetErrString(Err.TIME_OUT));
					return wait;
				}

				try {
					// Follow-up payloads hold only pairs, starting at offset 0.
					for(int i = 0; i < mRecvDataBytes.Length-1; i+=2) {
						
						resultMap.Add(mRecvDataBytes[i], mRecvDataBytes[1+i]); 
						mRunInItems--;
					}
				} catch(Exception e) {
					Console.WriteLine("[Read Run In Result] " + e.Message);
					mIsHandleComplete = true;

					return (int)Err.UNDEFINE_ERR;
				}
			}

			mIsHandleComplete = true;

			return (int)Err.HANDLE_SUCCESS;
		}

		public int DiagTestWriteMACAddress(string address) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			// Frame [0xc8, 0x0e, 6, 6 MAC bytes]; a 12-digit hex string fills all six, and a
			// shorter one leaves the rest zero. On success the device result byte is returned in
			// place of an Err value.
			int bufLen = 9;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.WRITE_MAC_ADDRESS & ~0x80);
			bBuf[2] = 0x06;
			byte[] tmp = getBytesfromAddressString(address);
			Array.Copy(tmp, 0, bBuf, 3, 6 > tmp.Length ? tmp.Length : 6);

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Write MAC Address] " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			return mDiagTestResult;
		}

		public int DiagTestWriteDeviceId(string deviceId) {
			if(!mIsRecvRespone) {
				return (int)Err.BAD_TIME;
			}

			// Frame [0xc8, 0x0d, 12, up to 12 id chars], each char cut to its low byte; a shorter
			// id is zero-padded.
			int bufLen = 15;
			byte[] bBuf = new byte[bufLen];

			bBuf[0] = (byte)Flag.FLAG_DIAG;
			bBuf[1] = (byte)((byte)DiagMessageId.WRITE_DEVICE_ID & ~0x80);
			bBuf[2] = 0x0c;
			byte[] tmp = getBytesfromString(deviceId);
			Array.Copy(tmp, 0, bBuf, 3, 12 > tmp.Length ? tmp.Length : 12);

			SendRequset(bBuf, bufLen);

			int wait = WaitResponse();
			if(wait == (int)Err.TIME_OUT) {
				Console.WriteLine("[Write Device Id] " + GetErrString(Err.TIME_OUT));
				return wait;
			}

			return mDiagTestResult;
		}

		public int DiagTestClearAllResult() {

			int result = 0;

			// Wrapper that discards the device result and returns only the Err code.
			return DiagTestOneItem(ref result, DiagMessageId.CLEAR_ALL_RESULT);
		}

		// For error define
		// 0 -- Handle successfully
		// 1 -- Time out
		// 2 -- Write failed
		// 3 -- Bad time
		// 4 -- No connection
		// 5 -- Open file failed
		public enum Err {
			HANDLE_SUCCESS = 0,

			TIME_OUT = 1,
			WRITE_FAILED = 2,
			BAD_TIME = 3,
			NO_CONNECTION = 4,
			OFILE_FAILED = 5,
			/// <summary>
			/// UNKNOW_RESULT covers a write status other than 0 or 1, and UNDEFINE_ERR covers
			/// exceptions while parsing and any code without a message.
			/// </summary>
			UNKNOW_RESULT = 6,

			UNDEFINE_ERR = 7,
		};
		// For error define
		public static Dictionary<Err, string> ErrMessage = new Dictionary<Err, string> {
			{Err.HANDLE_SUCCESS, "Handle Successfully"},
			{Err.WRITE_FAILED, "Failed to Write"},
			{Err.BAD_TIME, "Bad Time"},
			{Err.NO_CONNECTION, "No Connection"},
			{Err.OFILE_FAILED, "Failed to Handle File"},
			{Err.TIME_OUT, "Timeout"},
			{Err.UNKNOW_RESULT, "Unknow Result"},
			{Err.UNDEFINE_ERR, "Undefine Err Code"}
		};
		public static string GetErrString(Err id) {
			// Any value without an entry, such as (Err)9, gets the UNDEFINE_ERR text.
			if(!ErrMessage.ContainsKey(id)) {
				return ErrMessage[Err.UNDEFINE_ERR];
			}

			return ErrMessage[id];
		}
		//==========================

		// 0 -- read mode, 1 -- write mode
		public enum Flag : byte {
			FLAG_READ = 0x00,
			FlAG_WRITE = 0x01,
			/// <summary>
			/// First byte of each request frame; as the constructor mode, FLAG_DIAG also switches
			/// how reply ids are matched.
			/// </summary>
			FLAG_DIAG = 0xc8,
		};
		//==========================

		private enum DiagResultLen {
			/// <summary>
			/// Diag payload byte counts; READ_ALL_RESULT_HEAD is the 8-byte head of the first
			/// run-in packet.
			/// </summary>
			DEVICE_INFO_LEN = 20, // len of device info item
			DEIVE_SN = 12,
			DIAG_VERSION = 2,
			BLE_MAC_ADDRESS = 6,
			RUN_IN_LEN = 1,
			READ_ALL_RESULT_HEAD = 8,
			ONE_ITEM = 1,

			G_SENSOR_LEN = 1,
			BT_LEN = 1,
			NOR_FLASH_LEN = 1,
			VIRBRATOR_LEN = 1,
			LED_LEN = 1,
			RTC_LEN = 1,
			CHARING_LEN = 1,
			MEMORY_LEN = 1,
			CPU_FLSH_LEN = 1,
			EEPROM_LEN = 1
		};

		// For message id in read or write mode
		public enum MessageId : byte {
			READ_DEVICE_INFO				= 0x01,
			READ_USER_INFO	 				= 0x02,
			/// <summary>
			/// Shares 0x02 with READ_USER_INFO; the flag byte of the request tells reading from
			/// writing apart.
			/// </summary>
			WRITE_USER_INFO					= 0x02,
			READ_RECORD_MOTION				= 0x06,
			READ_RECORD_SLEEP				= 0x07,

			WRITE_RTC						= 0x08,
			WRITE_DAYLY_TARGET				= 0x09,

			REC_COMPLETE_FLAG				= 0x0b,

			SEND_UPDATE_IMG					= 0x0c,

			REC_WRITE_USER_INFO_RESULT		= 0x12,
			REC_VERIFY_MR_RESULT			= 0x16,
			REC_VERIFY_SR_RESULT			= 0x17,
			REC_WRITE_RTC_RESULT			= 0x18,
			REC_WRITE_DAYLY_TARGET_RESULT 	= 0x19,

			REC_UPDATE_IMG_INFO				= 0x1c,
		}

		public enum ResultLen {
			/// <summary>
			/// Whole frame lengths including magic and id: payloads are 22, 8, 17 and 7 bytes.
			/// </summary>
			DEVICE_INFO_LEN				= 0x18,
			USER_INFO_LEN				= 0x0a,
			RECORD_MOTION_LEN			= 0x13,
			RECORD_SLEEP_LEN			= 0x09,
		};

		public enum SleepState : byte {
			SLEEP_STATE_DEEP 		= 0x00,
			SLEEP_STATE_LIGHT		= 0x01,
			SLEEP_STATE_WAKEUP 		= 0x02,
		};

		public enum SleepFlag : byte {
			SLEEPING 	= 0x00,
			SLEEP_STAT 	= 0x01,
			SLEEP_END 	= 0x02,
		};

		public enum DiagMessageId : byte {
			/// <summary>
			/// All ids have the high bit set; requests clear it and the callback sets it again in
			/// diag mode.
			/// </summary>
			READ_DEVICE_INFO			= 0x80,
			START_RUN_IN 				= 0x81,
			READ_ALL_RESULT				= 0x82,
			START_TEST_G_SENSOR			= 0x83,
			WRITE_BT_RESULT				= 0x84,
			START_TEST_NOR_FLASH		= 0x85,
			START_TEST_LED				= 0x86,
			START_TEST_VIRBRATOR		= 0x87,
			START_TEST_RTC				= 0x88,
			START_TEST_CHARING			= 0x89,
			START_TEST_MEMORY			= 0x8a,
			START_TEST_CPU_FLSH			= 0x8b,
			START_TEST_EEPROM			= 0x8c,
			WRITE_DEVICE_ID				= 0x8d,
			WRITE_MAC_ADDRESS			= 0x8e,
			WRITE_RUN_IN_TIME			= 0x8f,
			CLEAR_ALL_RESULT			= 0x90
		}

		public enum GSensorSubItem : byte {
			/// <summary>
			/// Sent as byte 3 of the G-sensor request.
			/// </summary>
			START_GSENSOR_TEST			= 0x00,
			READ_GSENSOR_CHIP			= 0x01,
			GSENSOR_ROTATE_TEST			= 0x02,
			GSENSOR_MOTION_TEST			= 0x03,
			GSENSOR_TAP_TEST			= 0x04,
			END_GSENSOR_TEST			= 0x05
		}

		// Callback for Device
		public delegate int CallBackFunc(byte[] arg); // host main thread will wait it automatically

		/// <summary>
		/// Sequential layout keeps the declared field order when these structs are marshalled, as
		/// BytesToStruct does.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Connection {
			public IntPtr handle;
			public byte flag;
			public byte handling;
			public byte msgId;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct UserInfo {
			public short height;
			public short weight;
			public short age;
			public short sex;
			public short timeZone;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct DeviceInfo {
			/// <summary>
			/// Filled by ReadDeviceInfo: 12-char id, battery byte, 5 timestamp bytes, version
			/// "a.b.c.d".
			/// </summary>
			public string deviceId;
			public short powerPercent;
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U8, SizeConst = 5)]
			public byte[] timeStamp;
			public string version;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct DiagDeviceInfo {
			/// <summary>
			/// ByValTStr reserves an inline 128-character buffer for each string when the struct is
			/// marshalled.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string deviceId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string diagVersion;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string address;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MotionRecord {
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U8, SizeConst = 5)]
			public byte[] timeStamp;
			public int calories;
			public int steps;
			public int distance;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SleepRecord {
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U8, SizeConst = 5)]
			public byte[] timeStamp;
			public byte sleepState;
			public byte sleepFlag;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct ReadRecordArgs {
			[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U8, SizeConst = 5)]
			public byte[] lastReadTime;
			public CallBackFunc callBackFunc;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SendFileArgs {
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string path;
			public CallBackFunc callBackFunc;
		}


		//===== struct helper methods ===== 
		private static char[] getDevIdfromBytes(byte[] src, int start, int len) {
			// Turns each byte into two uppercase hex chars, high nibble first; {0xA1, 0x05} gives
			// "A105".
			char[] ret = new char[2*len];

			for(int i = 0; i < len*2; ++i) {
				if(i % 2 == 0) {//高字节
					ret[i] = (char)(src[start+i/2] >> 4);
				} else {
					ret[i] = (char)(src[start+i/2] & 0xf);
				}

				if(ret[i] >= 0 && ret[i] <= 9) {//0~9的ASCII码为48~57
					ret[i] += (char)48;//加48可以直接将数字转换为ASCII码
				} else if(ret[i] >= 10 && ret[i] <= 15) {
					ret[i] += (char)55;//加55转换为aA~fF的ASCII码，小写加87
				} else {
					ret[i] = 'X';
				}
			}

			return ret;
		}

		private static char[] getCharsfromBytes(byte[] src, int start, int len) {
			// Each byte becomes the char with the same code, with no text decoding, so zero
			// padding stays in the string as '\0'.
			char[] ret = new char[len];
			for(int i = 0; i < len; ++i) {
				ret[i] = (char)src[start+i];
			}

			return ret;
		}

		private static byte[] getBytesfromString(string str) {
			// Each char is cast to a byte, keeping only its low 8 bits: 'A' gives 0x41, and U+20AC
			// gives 0xAC.
			char[] arr = str.ToCharArray();
			byte[] bs = new byte[arr.Length];

			for(int i = 0; i < arr.Length; ++i) {
				bs[i] = (byte)arr[i];
			}

			return bs;
		}

		private static byte[] getSubBytesfromBytes(byte[] src, int start, int len) {
			// Plain copy; throws if src holds fewer than start+len bytes.
			byte[] sub = new byte[len];
			for(int i = 0; i < len; ++i) {
				sub[i] = src[start+i];
			}

			return sub;
		}

		private static char[] getDiagVerfromBytes(byte[] src, int start, int len) {
			// Inserts a dot after the first char, so len 2 yields 3 chars; len must be at least 1.
			char[] chTmp = getCharsfromBytes(src, start, len);
			char[] ret = new char[len + 1];

			int i = 0;

			ret[0] = chTmp[0];
			ret[i+1] = '.';
			i++;

			for(; i < len; ++i) {
				ret[i+1] = chTmp[i];
			}

			return ret;
		}

		private static int getIntfromBytes(byte[] src, int start, int len) {
			// Little-endian: the loop starts at the highest byte, so {0xAA, 0x01} gives 0x01AA =
			// 426; len is at most 4 for an int.
			int sum = 0;
			for(int i = len-1; i >= 0; --i) {
				sum = (sum<<8) | src[start+i];
			}
			
			return sum;
		}

		private static char[] getSoftVerfromBytes(byte[] src, int start, int len) {
			// Always reads 4 bytes whatever len is, adding '0' to each; a byte above 9 gives a
			// non-digit, such as 10 giving ':'.
			char[] ret = new char[7];

			ret[0] = (char)(0x30 + src[start+0]);
			ret[1] = '.';
			ret[2] = (char)(0x30 + src[start+1]);
			ret[3] = '.';
			ret[4] = (char)(0x30 + src[start+2]);
			ret[5] = '.';
			ret[6] = (char)(0x30 + src[start+3]);
			
			return ret;
		}

		private static byte[] getBytesfromAddressString(string str) {
			// Two hex digits per byte: "A1B2C3D4E5F6" gives A1 B2 C3 D4 E5 F6. Non-hex chars count
			// as digit 0 and an odd last char is dropped, so "A1:B2" gives 0xA1, 0x0B.
			byte[] ret = new byte[str.Length/2]; // length is 12/2 = 6
			Array.Clear(ret, 0, ret.Length);

			char[] arr = str.ToCharArray();
			int num = 0;
			for(int i = 0, l = ret.Length*2; i < l; ++i) {
				// Multiplying by 16 shifts the earlier digit up four bits; each byte starts at 0
				// and takes exactly two digits.
				ret[i/2] = (byte)(ret[i/2] * ONE_PACK_BUF_LEN);
				if(arr[i] <= '9' && arr[i] >= '0') {
					num = arr[i] - '0';
				} else if(arr[i] <= 'f' && arr[i] >= 'a') {
					num = arr[i] - 'a' + 10;
				} else if(arr[i] <= 'F' && arr[i] >= 'A') {
					num = arr[i] - 'A' + 10;
				} else {
					num = 0;
				}

				ret[i/2] |= (byte)num;
			}

			return ret;
		}

		public static IntPtr mallocIntptr(string strData) {
			// Returns a null-terminated copy of the string in unmanaged memory that the caller
			// owns and must free with Marshal.FreeHGlobal. AllocHGlobal does not zero memory, so a
			// zero array is written first to supply the terminator.
			byte[] arr = System.Text.Encoding.Default.GetBytes(strData);
			IntPtr unManagedPtr = Marshal.AllocHGlobal(arr.Length + 1);
			byte[] arr1 = new byte[arr.Length + 1];
			Marshal.Copy(arr1, 0, unManagedPtr, arr1.Length);
			Marshal.Copy(arr, 0, unManagedPtr, arr.Length);

			return unManagedPtr;
		}

		/// <summary>
		/// Polls until dst is at least src; the local flag never turns false, so there is no early
		/// exit.
		/// </summary>
		private static bool Wait(int src, ref int dst) {
			bool isContinue = true;
			return Wait(src, ref dst, ref isContinue);
		}

		private static bool Wait(int src, ref int dst, ref bool isContinue) {
			return Wait(src, ref dst, ref isContinue, 10);
		}

		/// <summary>
		/// Checks before the first sleep, so an already-met count returns at once; otherwise it
		/// sleeps interval ms between checks and stops when isContinue turns false. Returns whether
		/// isContinue was still true.
		/// </summary>
		private static bool Wait(int src, ref int dst, ref bool isContinue, int interval) {
			do {
				if(src <= dst) {
					break;
				}
				Thread.Sleep(interval);
			} while(isContinue);

			if(isContinue) {
				return true;
			}

			return false; // Time out or exception, we break the loop
		}

		/// <summary>
		/// Same loop waiting for dst to equal src; the flags are refs to fields, so changes from
		/// the other thread are seen.
		/// </summary>
		private static bool WaitBool(bool src, ref bool dst, ref bool isContinue, int interval) {
			do {
				if(src == dst) {
					break;
				}
				Thread.Sleep(interval);
			} while(isContinue);

			if(isContinue) {
				return true;
			}

			return false; // Time out or exception, we break the loop
		}

		private static bool WaitBool(bool src, ref bool dst, ref bool isContinue) {
			return WaitBool(src, ref dst, ref isContinue, 10);
		}

		/// <summary>
		/// Integer version of WaitBool with a fixed 10 ms poll.
		/// </summary>
		private static bool WaitInt(int src, ref int dst, ref bool isContinue) {
			do {
				if(src == dst) {
					break;
				}
				Thread.Sleep(10);
			} while(isContinue);

			if(isContinue) {
				return true;
			}

			return false; // Time out or exception, we break the loop
		}

		// for debug log
		public static void printfBytes(byte[] src, int start, int len) {
			// Lowercase hex without padding: bytes 0x5a and 0x05 print as "0x5a 0x5".
			for(int i = 0; i < len; ++i) {
				Console.Write("0x{0:x} ", src[start+i]);
			}
			Console.WriteLine();
		}

		public static Object BytesToStruct(byte[] bytes, Type strcutType)
		{
			// bytes must hold at least Marshal.SizeOf bytes or Marshal.Copy throws; the unmanaged
			// buffer is freed in finally even then.
			Int32 size = Marshal.SizeOf(strcutType);
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.Copy(bytes, 0, buffer, size);
				return Marshal.PtrToStructure(buffer, strcutType);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

	}
}
