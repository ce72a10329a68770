/*
 * Serial-port transport for the IVCom interface: ConnectStart opens a port at 115200 baud, 8 data
 * bits, no parity and one stop bit, and starts a background loop that shares the port field with
 * the caller. Write only enqueues bytes. On each pass the loop dequeues one command, writes it and
 * waits for the output buffer to drain, then reads any pending input and raises DataReceived. The
 * loop runs while the port field is non-null, so Disconnect, which empties the queue, closes the
 * port and sets the field to null, is what ends it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MITEVEX.Utility.Core;
using MITEVEX.VCom;

namespace MITEVEX.VComSerial
{
	[Obsolete("Experimental")]
	public class VComSerialTask : IVCom
	{
		/// <summary>
		/// Lists port names without duplicates: a name ending in a digit is kept as is, and any
		/// other name first loses its last character, so "COM3" and "COM3" plus one trailing letter
		/// both become "COM3" and are listed once.
		/// </summary>
		public static string[] GetSerialPorts()
		{
			var ports = new List<string>();
			var c = "";
			foreach (var p in SerialPort.GetPortNames())
			{
				c = (Char.IsNumber(p[p.Length - 1]) ? p : p.Remove(p.Length - 1));
				if (ports.Contains(c)) continue;
				ports.Add(c);
			}

			return ports.ToArray();
		}
		#region Properties     		
		public e_VComLayer Layer { get => e_VComLayer.DeviceSpecific; }              
		public e_VComStatus Status {
			get => vComStatus; 
			set {
				// Assigning the current status again raises no event.
				if (vComStatus == value) return;
				vComStatus = value;
				StatusChanged?.Invoke(vComStatus);
			} 
		}                
		public Action<e_VComStatus> StatusChanged { get => statusChanged; set => statusChanged = value; }                
		public Action<byte[]> DataReceived { get => dataReceived; set => dataReceived = value; }
		#endregion Properties                     

		#region Members
		private SerialPort serialPort;
		public bool IsOpen => serialPort != null && serialPort.IsOpen;
		public string PortName => serialPort?.PortName ?? "";
		
		public Action<string, string> DeviceFound { get => s_deviceFound; set  => s_deviceFound = value; }

		/// <summary>
		/// Enumeration runs synchronously, with the same trimming and de-duplication as
		/// GetSerialPorts, and calls DeviceFound with an empty first argument for each distinct
		/// name; listeners see Finding and then Disconnected before Success is returned.
		/// </summary>
		public int FindDevicesStart(int timeoutMs)
		{
			Status = e_VComStatus.Finding;
			var ports = new List<string>();
			var c = "";
			foreach (var p in SerialPort.GetPortNames())
			{
				c = (Char.IsNumber(p[p.Length - 1]) ?  p : p.Remove(p.Length - 1) );
				if (ports.Contains(c)) continue;
				ports.Add(c);
				DeviceFound?.Invoke("", c); 
			}

			Status = e_VComStatus.Disconnected;
			return (int)e_ConnectResult.Success;
		}

		public void FindDevicesStop()
		{ 		
			Status = e_VComStatus.Disconnected;
		}

		/// <summary>
		/// Read and write timeouts are 30 000 ms each; loopTaskDelay is the pause in milliseconds
		/// between loop passes.
		/// </summary>
		readonly int readTimeout = 30 * 1000;
		readonly int writeTimeout = 30 * 1000;
		readonly int loopTaskDelay = 10;

		private string currentDevice;
		private Int32 baudrate = 115200;      
		private int wordLength = (int)8;
		private Parity parity = Parity.None;
		private e_VComStatus vComStatus;
		private StopBits stopBits = StopBits.One;  
		private ConcurrentQueue<byte[]> writeQueue;
		private Task loopTask;
		private Action<e_VComStatus> statusChanged;
		private Action<byte[]> dataReceived;
		private Action<string, string> s_deviceFound;

		public string CurrentDevice { get => currentDevice; private set => currentDevice = value; }
     
		public byte Errors => 0;                       		

		public VComSerialTask()
		{
			vComStatus = e_VComStatus.Disconnected;
			CurrentDevice = "";
			writeQueue = new ConcurrentQueue<byte[]>();
		}		

		public int ConnectStart(string portName, int bogusScanTimeoutMs, int bogusConnectTimeoutMs)
		{ 												
			Status = e_VComStatus.Connecting;
			CurrentDevice = portName;
			// Clearing the field makes a running loop's while condition fail; the sleep below
			// gives that loop two passes, 20 ms, to exit.
			serialPort?.Close();
			serialPort = null;

			if (loopTask != null)
			{
				LogError(true, "loopTask still connected while attempting connect (waiting for loopTask to detect disconnect)");
				Thread.Sleep (loopTaskDelay*2);
			}

			serialPort = new SerialPort(portName, baudrate, parity, wordLength, stopBits);		   
	  
			serialPort.ReadTimeout = readTimeout;
			serialPort.WriteTimeout = writeTimeout;
			serialPort.DtrEnable = true;
			serialPort.RtsEnable = true;
 
			// The loop starts before Open; until the port is open it skips reading, and a queued
			// write that throws is logged by the loop's inner catch.
			loopTask = Task.Run(() => { TaskLoop(); }) ;				
			serialPort.ErrorReceived += SerialPort_ErrorReceived;
			serialPort.PinChanged += SerialPort_PinChanged;
			serialPort.Open();
			
			Status = e_VComStatus.Connected; 
 
			// Open throws if the port cannot be opened, so this check runs only after an open that
			// did not throw.
			return (IsOpen ? (int)e_ConnectResult.Success : (int)e_ConnectResult.Unknown); 
		}

		private void TaskLoop()
		{
			try
			{
				
				while (serialPort != null) 						
				{
					try 
					{
						// At most one queued command is sent per pass, so reads are interleaved
						// between writes.
						var usingQueue = writeQueue.IsEmpty == false;
						if (usingQueue)
						{
							if (writeQueue.TryDequeue(out byte[] data))
							{
								LogData(false, $"Before Write  BytesToWrite:{serialPort?.BytesToWrite}");
								serialPort?.Write(data, 0, data.Length);
 
								// Polls every 2 ms until the driver's output buffer is empty, then
								// waits 11 ms more before checking for input.
								while (serialPort?.BytesToWrite > 0)
								{
									System.Threading.Thread.Sleep(2); 
									LogData(false, $"WHILE BytesToWrite:{serialPort?.BytesToWrite} W:{serialPort?.WriteTimeout} R:{serialPort?.ReadTimeout}");
								}							

								System.Threading.Thread.Sleep(11);
								LogData(false, $"After Write  BytesToWrite:{serialPort?.BytesToWrite} W:{serialPort?.WriteTimeout} R:{serialPort?.ReadTimeout}");
							}
							else
							{
								LogError(false, "  WriteQueue.Read free slot");
							}
						}

						var toRead = IsOpen ? serialPort?.BytesToRead : null;
						if (IsOpen && toRead > 0 )
						{
							LogData(true, $"{toRead} Bytes to read after write");
							// The buffer is sized to the count taken before Read, and that whole
							// buffer goes to DataReceived on the loop's thread.
							byte[] buffer = new byte[toRead.Value];
							var bytes = serialPort?.Read(buffer, 0, buffer.Length);
							LogData(true, $"Bytes Actually Read {bytes} remain {serialPort?.BytesToRead}", buffer);
							DataReceived?.Invoke(buffer);

							LogData(true, "After Read");
						}
					}
					catch (Exception ex)
					{
						LogError(true, "Exception", null, ex);
					}
					// The loop is skipped when the port field has already been cleared, so it
					// exits without the extra delay.
					if (serialPort != null) Thread.Sleep(loopTaskDelay);  
				}                
				return;
			}
			catch (Exception ex)
			{
				LogError(true, "Exception", null, ex);
				Status = e_VComStatus.Error;
			}
			finally 
			{ 
				// Clearing loopTask lets a later ConnectStart see that no loop is running.
				loopTask = null; 
				LogData(true, "Task loop termination");
			}
		}     

		public void Write(byte[] cmd)
		{ 
			writeQueue.Enqueue(cmd);			 
		}

		public void Disconnect()
		{			             
			try
			{ 			
				LogData(true, "Disconnect BEGIN");
				
				// Pending commands are dropped rather than sent, and each one is logged with its
				// bytes.
				while (writeQueue.IsEmpty == false)
				{
					if (writeQueue.TryDequeue(out var x))
						LogData(true, "Removing from queue", x);
					else
					{
						LogError(true, "Removing from queue failed");
						System.Threading.Thread.Sleep (10);
					}
				}

				if (serialPort != null)
				{
					LogData(true, $"IsOpen: {IsOpen}");
					if (serialPort.IsOpen)    
					{
						LogData(true, $"Closing port {PortName}");
						serialPort.Close();
 
						LogData(true, $"  Disposing port {PortName}");
						serialPort.Dispose();

						LogData(true, $"  Set to null {PortName}");
					}
					// The field is set to null only after this 200 ms pause, and that null is what
					// ends TaskLoop.
					System.Threading.Thread.Sleep (200);
				
					serialPort = null;
				}
			}
			catch (IOException ex)
			{
				LogError(true, "Exception", null, ex);       
			}
			catch (Exception ex)
			{
				LogError(true, "Exception", null, ex);        
			}
			finally 
			{ 
				// Runs whether or not closing threw, so callers always end up seeing Disconnected.
				Status = e_VComStatus.Disconnected; 
			}
		}
		public void ClearBuffer()
		{
			if ( serialPort != null)
			{                 
				var n = serialPort?.BytesToRead;
				// Input is discarded only when bytes are actually pending, and each discard is
				// logged with its count.
				if (n > 0)
				{
					LogError(true, $"Clearing BytesToRead  {n}");
					serialPort.DiscardInBuffer();
				}
			}
		}    

		private void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
		{ 
			LogError(true, $"SerialPort_ErrorReceived {e.EventType.ToString()}");
		}
		private void SerialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
		{ 
			LogError(true, $"SerialPort_PinChanged {e.EventType.ToString()}");
		}


		private void LogData(bool success, string s, byte[] buffer = null)
		{ 
			// The port name is padded to seven characters so log lines line up; data lines use
			// "<==" and the success flag selects the status word.
			Logger.DS($"{PortName.PadRight(7)} <=={(success ? " Success" : " Failed ")}" + s, buffer);
		}

		private void LogError(bool success, string s, byte[] buffer = null, Exception e = null)
		{
			Logger.ES($"{PortName.PadRight(7)} --- {(success ? "Success" : "Failed ")}" + s, buffer,e);
		}
		#endregion Members
	}

}
