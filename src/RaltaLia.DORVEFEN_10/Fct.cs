using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using RaltaLia.DORVEFEN_10;

namespace RaltaLia.DORVEFEN_10
{
    /// <summary>  Provides methods for HS805.dll declaration.</summary>
	public class Fct
	{
		/// <summary>
		/// Static, so one flag is shared by every instance in the process.
		/// </summary>
		internal static bool Continuous = false;
		/// <summary>
		/// Static, so setting this flag affects every acquisition in the process, not just one
		/// instance.
		/// </summary>
		internal static bool AbortAllAcq = false;
		/// <summary>
		/// Static and shared by all instances, like the two flags above.
		/// </summary>
		internal static bool CouplingChangeJustOccured = false;

		/// <summary>  Initialize instrument.</summary>
		/// <remarks>
		///  Usage:  i = InitInstrument(add)
		/// add : USB address to open (1 - 7)
		/// i :   0  No error
		/// 	-1 if unable to open distance does not exist of 32 bit and 6_4 bit.
		/// 	-2  if distance exist of 32 bit.
		/// 	-3  if distance exist of 64 bit.
		/// 	-4  if cannot find instrument or the driver is the old Version.
		/// 	-5  error of Load FPOGA.
		/// 	-6  hardware error.
		/// and etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort InitInstrument(ushort add);
		
		/// <summary>  Exit instrument.  </summary>
		/// <remarks>
		///  Usage:  i = ExitInstrument()
		/// i :   0  No error
		/// 	983039  Aquisition Loop is running.
		/// and etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort ExitInstrument();

		/// <summary>  Set sensitivity for a channel  </summary>
		/// <remarks>
		///  Usage:  e = SetSensitivity(ch, sensitivity)
		/// ch:   CH1 = 0, CH2 = 1, CH3 = 2
		/// sensitivity:
		///   +- 0.02	-- +- 20mV
		/// +- 0.05	-- +- 50mV
		/// +- 0.1   -- +- 100mV
		/// +- 0.2   -- +- 200mV
		/// +- 0.5   -- +- 500mV
		/// +- 1  	-- +- 1V
		/// +- 2		-- +- 2V
		/// +- 4		-- +- 4V
		/// +- 8		-- +- 8V
		/// +- 16	-- +- 16V
		/// e:
		/// 	0 -- no error
		/// 	983040 -- instrument not initialized
		/// 	983041 -- not supported
		/// 	983042 -- hardware error
		/// 	983057 -- invalid channel
		/// 	983043 -- invalid value
		/// etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort SetSensitivity(byte ch, double* s);
		
		/// <summary>  Get sensisivity value for a given channel.  </summary>
		/// <remarks>
		///  Usage:  e = GetSensitivity(ch, ref sensitivity)
		/// ch: CH1 = 0, CH2 = 1, CH3 = 2
		/// sensitivity: returned value in volts.
		/// value
		/// +- 0.02
		/// +- 0.05
		/// +- 0.1
		/// +- 0.2
		/// +- 0.5
		/// +- 1
		/// +- 2
		/// +- 4
		/// +- 8
		/// +- 16
		/// e: 
		/// 	0 -- no error
		/// 	983040 -- instrument not initialized
		/// 	983041 -- not supported
		/// 	983042 -- hardware error
		/// 	983045 -- invalid value
		/// 	983057 -- invalid channel
		/// and etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetSensitivity(byte ch, double* s);
		
		/// <summary>  Set coupling for a given channel.  </summary>
		/// 
		/// <remarks>
		///  Usage:  e = SetCoupling(ch, couple)
		/// ch:   CH1 = 0, CH2 = 1, CH3 = 2
		/// couple:   0 ==> AC coupled
		/// 		1 ==> DC coupled
		/// e =>  0 -- no error
		/// 	983040 -- instrument not initialized
		/// 	983041 -- not supported
		/// 	983042 -- hardware error
		/// 	983058 -- invalid coupling
		/// 	983057 -- invalid channel
		/// and etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetCoupling(byte ch, byte c);
		
		/// <summary>  Get coupling for a given channel.  </summary>
		/// 
		/// <remarks>
		///  Usage:  e = GetCoupling(ch, ref couple)
		/// ch:   CH1 = 0, CH2 = 1, CH3 = 2
		/// couple:   0 ==> AC coupled
		/// 		1 ==> DC coupled
		/// e =>  0 -- no error
		/// 	983040 -- instrument not initialized
		/// 	983041 -- not supported
		/// 	983042 -- hardware error
		/// 	983058 -- invalid coupling
		/// 	983057 -- invalid channel
		/// and etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetCoupling(byte ch, byte* c);

		/// <summary>  Set vr recordlength.  </summary>
		/// <remarks>
		///  Usage:  e = SetRecordLength(lenght)
		/// lenght:   length in number of samples.
		/// e:
		/// 	0 -- no error 
		/// 	983040 -- instrument not initialized
		/// 	983041 -- not supported
		/// 	983042 -- hardware error
		/// 	983045 -- invalid length
		/// and etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetRecordLength(uint lenght);

		/// <summary>  Gets vr recordlength. </summary>
		/// <remarks>
		///  Usage:  er = GetRecordLength()
		///  er: record length in samples. 
		/// 0  No error
		/// 	 983040  Instrument not initialized
		/// 	 983041  Not supported
		/// 	 983042  Hardware error
		/// and etc.	
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern uint GetRecordLength();

		/// <summary>  Set vr postsamples.  </summary>
		/// <remarks>
		///  Usage:  e = SetPostSamples(samples)
		///   samples:  number of post-samples.
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  invalid value
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetPostSamples(uint samples);
		
		/// <summary>  Gets vr postsamples.  </summary>
		/// <remarks>
		///  Usage:  er = GetPostSamples()
		///  er: number of post-samples. 
		/// 0  No error
		/// 	 983040  Instrument not initialized
		/// 	 983041  Not supported
		/// 	 983042  Hardware error
		/// and so on..	
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern uint GetPostSamples();

		/// <summary>  Set sample frequency.  </summary>
		/// <remarks>
		///  Usage:  e = SetSampleFrequencyF(freq)
		///   freq: frequency in HZ.
		///  e:
		///    0 -- No error
		///    983040 -- instrument not initialized
		///    983041 -- not supported
		///    983042 -- hardware error
		///    983045 -- invalid value
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort SetSampleFrequencyF(double* freq);
		
		/// <summary>  Gets sample frequency in Hz.  </summary>
		/// <remarks>
		///  Usage:  er = GetSampleFrequencyF()
		///  er.  sample frequency in Hz. 
		///  Error codes:
		/// 	 980  Driver is not present or too old version.
		/// 	 983040  Instrument not initialized
		/// 	 983058  Invalid coupling received from hardware
		/// 	 983057  Error on getting hardware value
		/// and so on..	
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern double GetSampleFrequencyF();

		/// <summary>  Sets a starting resolution of device.</summary>
		/// <remarks>
		///  Usage:  e = SetResolution(res)
		///   res:  resolution. 
		///  e: 
		///    0 -- No error
		///    983040 -- instrument not initialized
		///    983041 -- not supported
		///    983042 -- hardware error
		///    983045 -- invalid value
		///    and etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetResolution(byte res);
		
		/// <summary>  Set the counting mode, which is used by AD converter during acquisition.  COUNT_DOWN_TO_UP = 0, COUNT_UP_TO_DOWN = 1.  </summary>
		/// <remarks>
		///  Usage:  e = SetMeasureMode(mode)
		///   mode:  counting mode. 
		///  Error codes:
		/// 	 983040 -- instrument not initialized
		/// 	 983041  Not supported
		/// 	 983042  Hardware error
		/// 	 983045  Given value not supported
		/// 	 otherwise   No error.  See declared device error constants in the chapter 1.	
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetMeasureMode(byte mode);
		
		/// <summary>  Sets source for signal trigger.  Possible values 0 -> trigger on CH1, 1 -> trigger on CH2, 2 -> trigger on CH3, 5 -> trigger on external.  </summary>
		/// <remarks>
		///  Usage:  e = SetTriggerSource(source)
		///   source: trigger source.
		///  e:
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  wrong source
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetTriggerSource(byte source);
		
		/// <summary>  Gets trigger source.  </summary>
		/// <remarks>
		///  Usage:  e = GetTriggerSource(ref source)
		///   ref source:  received source.
		///  trigger sources are: 
		/// 	TRIG_SOURCE_CH1  0 
		/// 	TRIG_SOURCE_CH2  1
		/// 	TRIG_SOURCE_CH3  2
		/// 	TRIG_SOURCE_EXT  5
		///  e:  
		/// 	0  No error
		/// 	983040  instrument not initialized
		/// 	983041  not supported
		/// 	983042  hardware error
		/// 	for delaying
		/// 	etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetTriggerSource(byte* source);
		
		/// <summary>  Sets trigger sources together by their OR combination.  </summary>
		/// <remarks>
		///  Usage:  temp = SetTriggerSourceOR(&H7L)
		/// 0 for OR, 1 for AND
		/// Pin number table on 50 Pin Connector
		/// CH1 trigger 			1
		/// CH2 trigger 			2
		/// CH3 trigger 			4
		/// Trigger ARM	(WAIT) 		4
		/// 				8
		/// 				16
		/// 				32
		/// Sampling Start 			64
		/// Sampling End 			128
		/// CLOCK 				256
		/// AD sample finish 		512 
		/// Waveform pattern		1024
		/// Waveform output		2048
		/// 
		/// MUX
		/// 				0000000000000001b
		/// No.2 ANALOG TRIG 		0000000000000010b ==> bit 1, Pin 2
		/// No.3 ANALOG TRIG 		0000000000000100b
		/// Trigger ARM	(WAIT) 		0000000000001000b
		/// 				0000000000010000b
		/// 				0000000000100000b
		/// 				0000000001000000b
		/// Sampling Start 			0000000010000000b
		/// Sampling End 			0000000100000000b
		/// CLOCK 				0000001000000000b
		/// AD sample finish 		0000010000000000b
		/// WAVE PATTERN			0000100000000000b
		/// WAVE OUT 			0001000000000000b</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetTriggerSourceOR(int nTrigMask);
		
		/// <summary>  Sets trigger sources together by their AND combination.  </summary>
		/// <remarks>
		///  Usage:  temp = SetTriggerSourceAND(1)
		/// 0 for OR, 1 for AND
		/// Pin number table on 50 Pin Connector
		/// CH1 trigger 			1
		/// CH2 trigger 			2
		/// CH3 trigger 			4
		/// Trigger ARM	(WAIT) 		4
		/// 				8
		/// 				16
		/// 				32
		/// Sampling Start 			64
		/// Sampling End 			128
		/// CLOCK 				256
		/// AD sample finish 		512 
		/// Waveform pattern		1024
		/// Waveform output		2048
		/// 
		/// MUX
		/// 				0000000000000001b
		/// No.2 ANALOG TRIG 		0000000000000010b ==> bit 1, Pin 2
		/// No.3 ANALOG TRIG 		0000000000000100b
		/// Trigger ARM	(WAIT) 		0000000000001000b
		/// 				0000000000010000b
		/// 				0000000000100000b
		/// 				0000000001000000b
		/// Sampling Start 			0000000010000000b
		/// Sampling End 			0000000100000000b
		/// CLOCK 				0000001000000000b
		/// AD sample finish 		0000010000000000b
		/// WAVE PATTERN			0000100000000000b
		/// WAVE OUT 			0001000000000000b</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetTriggerSourceAND(int nTrigMask);

		/// <summary>  Sets trigger mode for signal trigger. TRIG_MODE_RISING = 0, TRIG_MODE_FALLING = 1.  </summary>
		/// <remarks>
		///  Usage:  e = SetTriggerMode(mode)
		///   mode:  trigger mode. 
		///  e: 
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  wrong mode
		///    etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetTriggerMode(byte mode);
		
		/// <summary>  Gets a trigger mode - TRIG_MODE_RISING = 0, TRIG_MODE_FALLING = 1.  </summary>
		/// <remarks>
		///  Usage:  e = GetTriggerMode(ref mode)
		///   ref mode:  received trigger mode. 
		///  e:  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.
		/// </remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetTriggerMode(byte* mode);
		
		/// <summary>  Sets level of trigger.  </summary>
		/// <remarks>
		///  Usage:  e = SetTriggerLevel(ch, level)
		///   ch:  CH1=1, CH2=2, CH3=3.
		///   level:  trigger level in voltage.
		///  e:   
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  wrong level
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetTriggerLevel(byte ch, double level);
		
		/// <summary>  Gets level of trigger.  </summary>
		/// <remarks>
		///  Usage:  e = GetTriggerLevel(ch, ref level)
		///   ch:  CH1=1, CH2=2, CH3=3.
		///   ref level: Received voltage level in Volt (safefloat).
		///  e:
		///     0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  wrong level
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetTriggerLevel(byte ch, double* level);

		/// <summary>  Starts acquisition of data. In case of external trigger it waits for a trigger and then takes data.  </summary>
		/// <remarks>
		///  Usage:  e = ADC_Start()
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.
		///    </remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort ADC_Start();

		/// <summary>  Aborts waiting for trigger or acquisition.  </summary>
		/// <remarks>
		///  Usage:  e = ADC_Abort()
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort ADC_Abort();
		
		/// <summary>  Tells you if the HIL1100 module has completed the analog to digital conversion.  </summary>
		/// <remarks>
		///  Usage:  e = ADC_Ready()
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort ADC_Ready();
		
		/// <summary>  Generates a trigger signal and initiates the data acquisition. This method blocks until the acquisition is finished.  </summary>
		/// <remarks>
		///  Usage: e = ADC_ForceTrig()
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort ADC_ForceTrig();
		
		/// <summary>  Indicate that we are triggered and the analog to digital conversion is started.  </summary>
		/// <remarks>
		///  Usage: e = ADC_Triggered()
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort ADC_Triggered();
		
		/// <summary>  Gets data from the device in volts.  </summary>
		/// <remarks>
		///  Usage: e = ADC_GetDataVoltCh(ch, ref Data)
		///  ch:     
		///       1 = CH1
		///       2 = CH2
		///       3 = CH3 
		///   ref Data: 1 dimensional array of the data with each chanel separated by zero.  
		///   	Note: It does not return data in case if there was a trigger timeout. 
		///        Also WAVE_PATTERN_GROUP_CH4 i not implementd yet at this time.
		/// 			 re's  0  No error
		/// 	 		983040  instrument not initialized
		/// 	 		983041  not supported
		/// 	 		983042  hardware error
		/// 	 		983045  invalid value 
		/// 	 		etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort ADC_GetDataVoltCh(ushort wCh, double* Data);

		/// <summary>  enables or disables the channels for acqusition. I.e the HS805 device will not put any data for channels declared as disabled. Use constant CH_NONE to disable all channels. Use any number of -- CH_1, CH_2, CH_3 constants to enable channels. </summary>
		/// <remarks>
		///  Usage:  e = SetChEnabled(ch, enabled)
		///  e:
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  invalid value
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetChEnabled(ushort ch, byte enabled);
		
		/// <summary>  Checks if the channels are enabled or disabled for a data acqusition. I.e. HS805 device will not put any data into it's buffer for channels declared as disabled. See available constants for channel enabling.  TC_ST_ON = 1... TC_ST_OFF = 0.   </summary>
		/// <remarks>
		///  Usage:  e = GetChEnabled(ch, ref enabled)
		///  e:
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  invalid value
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetChEnabled(ushort ch, byte* enabled);

		/// <summary>  Sets the signal type to be generated by function generator - SINE, TRIANGLE, and etc.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenSignalType(type)
		/// Constant 	type
		/// SIN_SIGNAL 	0
		/// TRIANGLE_SIGNAL	1
		/// SQUARE_SIGNAL	2
		/// 	// not supported on RS205 module 
		/// DC_SIGNAL	3
		/// NOISE_SIGNAL	4
		///  e:
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenSignalType(ushort type);
		
		/// <summary>  Gets type of signal generated by function generator - SINE, TRIANGLE, and etc.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenSignalType(ref type)
		/// Constant 	type
		/// SIN_SIGNAL 	0
		/// TRIANGLE_SIGNAL 	1
		/// SQUARE_SIGNAL 	2
		/// DC_SIGNAL (not supported on HS805) 3
		/// NOISE_SIGNAL 	4
		///  e:   
		/// 	0  No error
		/// 	983040  instrument not initialized
		/// 	983041  not supported
		/// 	983042  hardware error
		/// 	etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenSignalType(ushort* type);
		
		/// <summary>  Sets the value of function generator amplitude in volts.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenAmplitude(ampl)
		///  e:
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983087  function not supported by hardware
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenAmplitude(double ampl);
		
		/// <summary>  Gets the value of function generator amplitude in volts.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenAmplitude(ref ampl)
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenAmplitude(double* ampl);
		
		/// <summary>  Sets the DC offset value for output voltage from function generator.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenDCOffset(offset)
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenDCOffset(double offset);

		/// <summary>  Gets DC offset value in volts for function generator.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenDCOffset(ref offset)
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenDCOffset(double* offset);
		
		/// <summary>  Sets symmetry of signal from function generator in percent of the signal period. In oscilloscope mode started with ADC_ForceTrig argument 'MODE_OSCILL' this parameters is used as delay time in milliseconds before signal acquisition. If trigger occurs - acquisition is interrupted, otherwise it continues up to the declared time.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenSymmetry(symm)
		///  e:  1  KERR_SET_SYMMETRY_FAIL
		///   0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///   983045  value out of bonds
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenSymmetry(double symm);
		
		/// <summary>  Gets symmetry of signal from function generator in percent of the signal period. In oscilloscope mode started with ADC_ForceTrig argument 'MODE_OSCILL' this parameters is used as delay time in milliseconds before signal acquisition. If trigger occurs - acquisition is interrupted, otherwise it continues up to the declared time.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenSymmetry(ref symm)
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenSymmetry(double* symm);
		
		/// <summary>  Sets frequency for function generator signal in Hz.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenFrequency(freq)
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    983045  frequency out of range
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort SetFuncGenFrequency(double* freq);
		
		/// <summary>  Gets frequency for function generator signal in Hz.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenFrequency(ref freq)
		///  e:  
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenFrequency(double* freq);

		/// <summary>  Turns the signal from the function generator with given amplitude and offset on/off.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenOutputOn(1)
		///  e: 
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenOutputOn(ushort on);
		
		/// <summary>  Gets information if the signal from the function generator with given amplitude and offset output is turned on or off.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenOutputOn(ref on)
		///  e: 
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenOutputOn(ushort* on);

		/// <summary>  Enables or disables the function generator signal output.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenEnable(1)
		///  e: 
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenEnable(ushort on);
		
		/// <summary>  Gets an information if the function generator signal output is enabled or not.  </summary>
		/// <remarks>
		///  Usage:  e = GetFuncGenEnable(ref on)
		///  e: 
		///    0  No error
		///    983040  instrument not initialized
		///    983041  not supported
		///    983042  hardware error
		///    etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern unsafe ushort GetFuncGenEnable(ushort* on);
		
		/// <summary>  Sets time which  has to be elapsed before the timeout raise.  </summary>
		/// <remarks>
		///  Usage:  e = SetTriggerTimeOut(timeout)
		/// timeout:   value in milliseconds.
		///  e:  
		/// 	0  No error
		/// 	983040  instrument not initialized
		/// 	983041  not supported
		/// 	983042  hardware error
		/// 	etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetTriggerTimeOut(uint lTimeout);

		/// <summary>  Gets time which  has to be elapsed before the timeout raise.  </summary>
		/// <remarks>
		///  Usage:  e = GetTriggerTimeOut()
		/// timeout:   value in milliseconds.
		///  e:  
		/// 	0  No error
		/// 	983040  instrument not initialized
		/// 	983041  not supported
		/// 	983042  hardware error
		/// 	etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern uint GetTriggerTimeOut();

		/// <summary>  Sets the Arbitrary Function Generator Mode for DDS mode 0 or cycle skip mode - 1.  </summary>
		/// <remarks>
		///  Usage:  e = SetFuncGenMode(0)
		/// DDS - 0 
		/// Skip - 1 (default value)
		///  e:  
		/// 	0  No error
		/// 	983040  instrument not initialized
		/// 	983041  not supported
		/// 	983042  hardware error
		/// 	etc.</remarks>
		[DllImport(@"\HS805.dll")] internal static extern ushort SetFuncGenMode(uint dwMode);
	}
}
