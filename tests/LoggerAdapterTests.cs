/*
 * Tests LoggerAdapter against real Serilog output. Each test writes a settings file beside the
 * test binaries that names a File sink with the JSON formatter and a log path unique to that test.
 * Run then initializes an adapter from that file, makes the calls, flushes, and parses each
 * written line as one event. Assertions read the event's Level and MessageTemplate and its
 * destructured logDetail property. Serilog's static logger and the process environment are shared,
 * so Run restores the logger and the environment test clears its variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Serilog;
using Xunit;

// Serilog's Log.Logger is one static for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tormevo.PowerCampus.Logger.Tests
{
    public class LoggerAdapterTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test and each theory case, so every case writes to
        /// its own file and never reads another case's events.
        /// </summary>
        private readonly string _logPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");

        /// <summary>
        /// Writes name.json beside the test binaries with a File sink to this test's log and Serilog's JSON formatter.
        /// </summary>
        private void WriteSettings(string name, string minimumLevel)
        {
            // The triple-dollar raw string keeps single and double braces as literal JSON, and
            // only triple braces interpolate. Serializing the path quotes it and escapes
            // backslashes, such as those in Windows temp paths.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, name + ".json"), $$$"""
                {"Serilog": {"MinimumLevel": "{{{minimumLevel}}}", "WriteTo": [{"Name": "File", "Args": {
                  "path": {{{JsonSerializer.Serialize(_logPath)}}}, "formatter": "Serilog.Formatting.Json.JsonFormatter, Serilog"}}]}}
                """);
        }

        /// <summary>
        /// Initializes a LoggerAdapter from name.json as a caller does, runs the calls, and returns the events Serilog wrote.
        /// </summary>
        private List<JsonElement> Run(string name, Action<IAppLogger<LogDetail>> calls)
        {
            // Log.CloseAndFlush acts on whatever logger is static at that moment, and that is how
            // the events reach the file before it is read. The saved logger is put back
            // afterwards, so later tests in the process start from the same static state.
            ILogger previous = Log.Logger;
            IAppLogger<LogDetail> logger = new LoggerAdapter<LogDetail>();
            logger.Initialize(name);
            calls(logger);
            Log.CloseAndFlush();
            Log.Logger = previous;
            // A missing file means no event passed the minimum level, so an empty list is returned
            // instead of throwing.
            return File.Exists(_logPath)
                ? File.ReadAllLines(_logPath).Select(line => JsonDocument.Parse(line).RootElement).ToList()
                : new List<JsonElement>();
        }

        /// <summary>
        /// The JSON formatter places the destructured LogDetail under the logDetail key inside
        /// Properties.
        /// </summary>
        private static JsonElement Detail(JsonElement logEvent) => logEvent.GetProperty("Properties").GetProperty("logDetail");

        /// <summary>
        /// Maps a level name to the matching adapter method. A name not listed here logs nothing,
        /// so Assert.Single in the caller would fail.
        /// </summary>
        private static void LogAt(IAppLogger<LogDetail> logger, string level, LogDetail logDetail)
        {
            switch (level)
            {
                case "Verbose": logger.LogVerbose(logDetail); break;
                case "Debug": logger.LogDebug(logDetail); break;
                case "Information": logger.LogInformation(logDetail); break;
                case "Warning": logger.LogWarning(logDetail); break;
                case "Error": logger.LogError(logDetail); break;
                case "Fatal": logger.LogFatal(logDetail); break;
            }
        }

        /// <summary>
        /// With Information as the minimum, the Debug call is dropped and only the event with the
        /// message kept is written.
        /// </summary>
        [Fact]
        public void Initialize_ReadsNamedFileAndItsMinimumLevel()
        {
            WriteSettings("adapter-level", "Information");
            var events = Run("adapter-level", logger =>
            {
                logger.LogDebug(new LogDetail { Message = "dropped" });
                logger.LogInformation(new LogDetail { Message = "kept" });
            });
            Assert.Equal("kept", Detail(Assert.Single(events)).GetProperty("Message").GetString());
        }

        /// <summary>
        /// First, one variable raises the file's Information minimum to Warning, so only the
        /// Warning call is written. Then variables alone supply the sink for a settings name that
        /// has no file. Because they point at the same path, the file holds the earlier Warning
        /// event followed by the new Error event.
        /// </summary>
        [Fact]
        public void Initialize_EnvironmentVariablesWinOverFileAndStandAlone()
        {
            WriteSettings("adapter-env", "Information");
            var variables = new Dictionary<string, string>
            {
                ["Serilog__MinimumLevel"] = "Warning",
                ["Serilog__WriteTo__0__Name"] = "File",
                ["Serilog__WriteTo__0__Args__path"] = _logPath,
                ["Serilog__WriteTo__0__Args__formatter"] = "Serilog.Formatting.Json.JsonFormatter, Serilog",
            };
            try
            {
                // Only the minimum level is overridden here, so the sink still comes from the
                // settings file.
                Environment.SetEnvironmentVariable("Serilog__MinimumLevel", "Warning");
                var events = Run("adapter-env", logger =>
                {
                    logger.LogInformation(new LogDetail());
                    logger.LogWarning(new LogDetail());
                });
                Assert.Equal("Warning", Assert.Single(events).GetProperty("Level").GetString());

                foreach (var variable in variables)
                    Environment.SetEnvironmentVariable(variable.Key, variable.Value);
                events = Run("adapter-no-such-file", logger => logger.LogError(new LogDetail()));
                Assert.Equal(new[] { "Warning", "Error" }, events.Select(logEvent => logEvent.GetProperty("Level").GetString()));
            }
            finally
            {
                // Assigning null deletes each variable, so later tests read their settings files
                // without these overrides.
                foreach (var variable in variables)
                    Environment.SetEnvironmentVariable(variable.Key, null);
            }
        }

        /// <summary>
        /// The caller's Level of Caller is replaced by the level of the method called. This shows
        /// on the passed object itself and in the written detail.
        /// </summary>
        [Theory]
        [InlineData("Verbose")]
        [InlineData("Debug")]
        [InlineData("Information")]
        [InlineData("Warning")]
        public void LogLevel_WritesDestructuredDetailAndSetsItsLevel(string level)
        {
            WriteSettings("adapter-levels", "Verbose");
            var logDetail = new LogDetail
            {
                Level = "Caller",
                Component = "Portal",
                Layer = "Service",
                Message = "Saved",
                ClientInfo = new Dictionary<string, object> { ["Browser"] = "Chromium" },
            };
            var logEvent = Assert.Single(Run("adapter-levels", logger => LogAt(logger, level, logDetail)));

            Assert.Equal(level, logDetail.Level);
            Assert.Equal(level, logEvent.GetProperty("Level").GetString());
            JsonElement detail = Detail(logEvent);
            Assert.Equal(level, detail.GetProperty("Level").GetString());
            Assert.Equal("Portal", detail.GetProperty("Component").GetString());
            Assert.Equal("Service", detail.GetProperty("Layer").GetString());
            Assert.Equal("Saved", detail.GetProperty("Message").GetString());
            Assert.Equal("Chromium", detail.GetProperty("ClientInfo").GetProperty("Browser").GetString());
        }

        /// <summary>
        /// Three cases are covered. With an exception and an empty message, both the message and
        /// the caller's stack trace are taken from the exception. With an exception and a message,
        /// the message is kept but the stack trace is still filled from the exception. Without an
        /// exception, the caller's stack trace stays and the message stays null.
        /// </summary>
        [Theory]
        [InlineData("Error")]
        [InlineData("Fatal")]
        public void LogErrorAndFatal_FillFromExceptionOnlyWhenOneIsGiven(string level)
        {
            WriteSettings("adapter-errors", "Verbose");
            Exception exception;
            // The exception is thrown so that its StackTrace is not null.
            try { throw new InvalidOperationException("Failed"); }
            catch (InvalidOperationException caught) { exception = caught; }
            var empty = new LogDetail { Exception = exception, StackTrace = "caller trace", Message = "" };
            var given = new LogDetail { Exception = exception, Message = "Caller message" };
            var none = new LogDetail { StackTrace = "caller trace" };

            var events = Run("adapter-errors", logger =>
            {
                LogAt(logger, level, empty);
                LogAt(logger, level, given);
                LogAt(logger, level, none);
            });

            Assert.Equal(3, events.Count);
            Assert.All(events, logEvent => Assert.Equal(level, logEvent.GetProperty("Level").GetString()));
            Assert.Equal(exception.StackTrace, Detail(events[0]).GetProperty("StackTrace").GetString());
            Assert.Equal("Failed", Detail(events[0]).GetProperty("Message").GetString());
            Assert.Equal(exception.StackTrace, given.StackTrace);
            Assert.Equal("Caller message", Detail(events[1]).GetProperty("Message").GetString());
            Assert.Equal("caller trace", Detail(events[2]).GetProperty("StackTrace").GetString());
            // A null Message still appears in the detail, as a JSON null.
            Assert.Equal(JsonValueKind.Null, Detail(events[2]).GetProperty("Message").ValueKind);
        }

        /// <summary>
        /// LogMessage writes the string itself as the message template at Information, with no
        /// logDetail property.
        /// </summary>
        [Fact]
        public void LogMessage_WritesTheStringAtInformation()
        {
            WriteSettings("adapter-message", "Verbose");
            var logEvent = Assert.Single(Run("adapter-message", logger => logger.LogMessage("Plain text")));
            Assert.Equal("Information", logEvent.GetProperty("Level").GetString());
            Assert.Equal("Plain text", logEvent.GetProperty("MessageTemplate").GetString());
        }
    }
}
