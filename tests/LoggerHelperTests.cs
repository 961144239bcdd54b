/*
 * Tests the static LoggerHelper with the shipped settings, whose sink writes Logs/log.json under
 * the working directory. That one file collects events from every run and test. Each test instance
 * therefore draws a fresh marker, puts it into the text of its events, and reads back only the
 * lines that contain it. The checks cover the Error event that LogWebError builds and the extra
 * properties the shipped enrichers add.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Tormevo.PowerCampus.Logger.Tests
{
    public class LoggerHelperTests
    {
        private readonly string _marker = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Reads the events of this test from the file that the shipped LoggerSettings.json names.
        /// </summary>
        private List<JsonElement> ReadEvents()
        {
            // FileShare.ReadWrite lets the file open while the sink still holds it open for
            // writing.
            using (var stream = new FileStream(Path.GetFullPath("Logs/log.json"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries)
                    .Where(line => line.Contains(_marker))
                    .Select(line => JsonDocument.Parse(line).RootElement).ToList();
            }
        }

        [Fact]
        public void LogWebError_WritesOneErrorWithTheWebDetails()
        {
            Exception exception;
            // The marker goes into the exception message so the second call, which has no
            // ClientInfo, still carries it through its Message.
            try { throw new InvalidOperationException("Page failed " + _marker); }
            catch (InvalidOperationException caught) { exception = caught; }

            LoggerHelper.LogWebError("Portal", "LoginComponent", "Login failed", exception,
                new Dictionary<string, object> { ["Browser"] = _marker });
            // An empty message is replaced by the exception's message, as the last assertion
            // checks.
            LoggerHelper.LogWebError("Portal", "LoginComponent", "", exception);

            List<JsonElement> events = ReadEvents();
            Assert.Equal(2, events.Count);
            Assert.All(events, logEvent => Assert.Equal("Error", logEvent.GetProperty("Level").GetString()));
            JsonElement detail = events[0].GetProperty("Properties").GetProperty("logDetail");
            Assert.Equal("Portal", detail.GetProperty("Component").GetString());
            Assert.Equal("LoginComponent", detail.GetProperty("Layer").GetString());
            Assert.Equal("Login failed", detail.GetProperty("Message").GetString());
            Assert.Equal(_marker, detail.GetProperty("ClientInfo").GetProperty("Browser").GetString());
            Assert.Equal(exception.StackTrace, detail.GetProperty("StackTrace").GetString());
            Assert.Equal(exception.Message, events[1].GetProperty("Properties").GetProperty("logDetail").GetProperty("Message").GetString());
        }

        [Fact]
        public void LogVerbose_ReachesTheShippedFileSinkWithCustomEnricherProperties()
        {
            LoggerHelper.LogVerbose(new LogDetail { Message = _marker });

            JsonElement logEvent = Assert.Single(ReadEvents());
            Assert.Equal("Verbose", logEvent.GetProperty("Level").GetString());
            JsonElement properties = logEvent.GetProperty("Properties");
            // The ThreadID enricher pads the managed thread id to four digits, so thread 1 appears
            // as 0001.
            Assert.Equal(Environment.CurrentManagedThreadId.ToString("D4"), properties.GetProperty("ThreadID").GetString());
            Assert.Equal(CultureInfo.CurrentUICulture.Name, properties.GetProperty("CurrentUICulture").GetString());
        }
    }
}
