/*
 * Round-trip tests for the configuration model. RoundTrip saves a model with ObjectXMLSerializer,
 * loads it into a fresh template instance, saves the loaded copy and requires both files to match
 * text for text. Each test then checks chosen fields on the loaded copy. Sim builds one SIM
 * gateway with an item in several of its lists, and it is used both alone and nested inside a DCIP
 * gateway.
 */
using System.IO;
using Tallavel.DCIP;
using Tallavel.DCIP.Config;
using Tallavel.SIM.Config;
using Xunit;

namespace DCIPConfig.Tests
{
	public class ConfigModelTests
	{
		// Saves, loads and saves again: the second file must equal the first.
		static T RoundTrip<T>(T model, T template)
		{
			string a = Path.GetTempFileName(), b = Path.GetTempFileName();
			ObjectXMLSerializer.Save(model, a);
			// Load is handed an empty instance and returns an object, hence the cast to T.
			T loaded = (T)ObjectXMLSerializer.Load(template, a);
			ObjectXMLSerializer.Save(loaded, b);
			// Comparing the second save with the first shows that loading neither drops nor alters
			// anything that saving writes.
			Assert.Equal(File.ReadAllText(a), File.ReadAllText(b));
			File.Delete(a); File.Delete(b);
			return loaded;
		}

		static SIMGateway Sim()
		{
			SIMGateway sim = new SIMGateway();
			sim.BaseParameter.SimAdress = 7;
			sim.Unblockingmessage = SIMUnblockMsg.Msg2;
			SIMMessage msg = new SIMMessage();
			msg.Description = "Tor offen";
			msg.Nr = 3;
			sim.FixedMultiMessages.Add(msg);
			sim.VariableFunctions = new SIMMessageCollection();
			sim.AddressDeviceType[4] = "Telefon";
			SIMTaste taste = new SIMTaste();
			taste.Taste_Description = "Licht";
			sim.Button.Add(taste);
			sim.MultiAddresses.Add(new SIMAddresses());
			return sim;
		}

		[Fact]
		public void DCIPGatewayCollectionRoundTrip()
		{
			DCIPGateway gw = new DCIPGateway();
			gw.Name = "Haus 1";
			gw.Password = "geheim";
			DCIPEntry entry = new DCIPEntry();
			entry.Address = "000081";
			entry.ConnectedBus = DCIPDestination.SCP_SUS;
			entry.Designation = "Müller";
			gw.Entries.Add(entry);
			DCIPIO io = new DCIPIO();
			io.Number = 2;
			io.IOType = DCIPIOType.@switch;
			DCIPIOFunction function = new DCIPIOFunction();
			function.FunctionType = DCIPIOFunctionType.release_callandotherunits;
			function.Parameter = "3";
			io.Functions.Add(function);
			gw.IOs.Add(io);
			DCIPDisplaytext text = new DCIPDisplaytext();
			text.DisplaytextType = DCIPDisplaytextType.EventOpenDoor;
			text.Lines = new string[] { "Tür", "offen" };
			gw.Displaytexts.Add(text);
			gw.EntrySelect.TME = true;
			gw.Project.ProjectName = "Projekt";
			gw.SIMGateway.Add(Sim());
			DCIPGatewayCollection col = new DCIPGatewayCollection();
			col.Add(gw);

			DCIPGateway back = RoundTrip(col, new DCIPGatewayCollection())[0];
			// ID is never set here, so equality shows the original's value is written and read
			// back as it is.
			Assert.Equal(gw.ID, back.ID);
			Assert.Equal("geheim", back.Password);
			Assert.Equal("Müller", back.Entries[0].Designation);
			Assert.Equal(DCIPDestination.SCP_SUS, back.Entries[0].ConnectedBus);
			Assert.Equal(2, back.IOs[0].Number);
			Assert.Equal(DCIPIOFunctionType.release_callandotherunits, back.IOs[0].Functions[0].FunctionType);
			// Two lines go in and four come out: the loaded text holds four lines, and the missing
			// ones are empty.
			Assert.Equal(new string[] { "Tür", "offen", "", "" }, back.Displaytexts[0].Lines);
			Assert.True(back.EntrySelect.TME);
			Assert.Equal("Projekt", back.Project.ProjectName);
			Assert.Equal(7, back.SIMGateway[0].BaseParameter.SimAdress);
		}

		[Fact]
		public void SIMGatewayRoundTrip()
		{
			SIMGateway back = RoundTrip(Sim(), new SIMGateway());
			Assert.Equal(SIMUnblockMsg.Msg2, back.Unblockingmessage);
			Assert.Equal("Tor offen", back.FixedMultiMessages[0].Description);
			Assert.Equal("Telefon", back.AddressDeviceType[4]);
			Assert.Equal("Licht", back.Button[0].Taste_Description);
		}
	}
}
