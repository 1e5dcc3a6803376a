/*
 * Checks the Job calls: the files that Load and RunCommand write into a job directory, the cases
 * where RunCommand refuses, the execution and repeat commands, the part counters and user system
 * variables. xUnit builds a new instance for each test, so each test gets its own temporary
 * directory. Dispose then restores the current directory and deletes the temporary one.
 */
using System;
using System.IO;
using Xunit;

namespace CncSkinning.Tests
{
    public class JobTests : IDisposable
    {
        private readonly string m_directory = Directory.CreateTempSubdirectory("cnc12").FullName;
        private readonly string m_working_directory = Directory.GetCurrentDirectory();

        public void Dispose()
        {
            // The current directory is restored before the delete, so that if a Job call moved the
            // process into the temporary directory, it is no longer current when that directory is
            // removed.
            Directory.SetCurrentDirectory(m_working_directory);
            Directory.Delete(m_directory, true);
        }

        // A job file as CNC12 finds it: .\name under its working directory
        private string JobFile(string name)
        {
            // Trailing newlines and spaces are trimmed, so the asserts compare only the bare file
            // content.
            return File.ReadAllText(Path.Combine(m_directory, @".\" + name)).TrimEnd();
        }

        [Fact]
        public void LoadAndRunCommands()
        {
            Skinning.Job job = Mpu.Client.job;

            Assert.Equal(Skinning.ReturnCode.SUCCESS, job.Load("part.nc", m_directory));
            // Load writes the job name into loadjob.txt.
            Assert.Equal("part.nc", JobFile("loadjob.txt"));

            Assert.Equal(Skinning.ReturnCode.SUCCESS, job.RunCommand("G0 X1", m_directory));
            Assert.Equal("G0 X1", JobFile("run_command.txt"));
            // RunCommand writes the command to run_command.txt and points loadjob.txt at that file
            // with a relative path.
            Assert.Equal(@".\run_command.txt", JobFile("loadjob.txt"));

            Assert.Equal(Skinning.ReturnCode.SUCCESS, job.RunCommand("G0 Y2", m_directory, false));
            // With the third argument false, the command goes to loadcommand.txt instead.
            Assert.Equal("G0 Y2", JobFile("loadcommand.txt"));
        }

        [Fact]
        public void RunCommandIsRefusedWhileTheClientIsLockedOrForAMissingDirectory()
        {
            // An empty clientlocked.txt in the directory is enough to make RunCommand refuse, and
            // it then writes no run_command.txt.
            File.WriteAllText(Path.Combine(m_directory, @".\clientlocked.txt"), "");
            Assert.Equal(Skinning.ReturnCode.ERROR_CLIENT_LOCKED, Mpu.Client.job.RunCommand("G0 X1", m_directory));
            Assert.False(File.Exists(Path.Combine(m_directory, @".\run_command.txt")));

            // A directory that does not exist is refused as an invalid argument.
            Assert.Equal(Skinning.ReturnCode.ERROR_INVALID_ARGUMENT, Mpu.Client.job.RunCommand("G0 X1", Path.Combine(m_directory, "missing")));
        }

        [Fact]
        public void CancelContinueAndRepeat()
        {
            Skinning.Job job = Mpu.Client.job;

            Assert.Equal(Skinning.ReturnCode.SUCCESS, job.CancelExecution());
            Assert.Equal("JOB_CancelExecution", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, job.ContinueExecution());
            Assert.Equal("JOB_ContinueExecution", Mpu.Sent);

            job.SetJobRepeatState(true);
            // No save flag is appended here. The server stores JOB_GetJobRepeatState as
            // SUCCESS_true, and the getter, also sent without a flag, reads that back as true.
            Assert.Equal("JOB_SetJobRepeatState_true", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, job.GetJobRepeatState(out bool repeat_state));
            Assert.Equal("JOB_GetJobRepeatState", Mpu.Sent);
            Assert.True(repeat_state);
        }

        [Fact]
        public void PartCountAndNumber()
        {
            Mpu.Server.State["JOB_GetPartCount"] = "SUCCESS_12";
            Mpu.Server.State["JOB_GetPartNumber"] = "SUCCESS_3";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.job.GetPartCount(out int part_count));
            Assert.Equal("JOB_GetPartCount", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.job.GetPartNumber(out int part_number));
            Assert.Equal(new[] { 12, 3 }, new[] { part_count, part_number });
        }

        [Fact]
        public void UserSystemVariables()
        {
            Mpu.Server.State["JOB_GetUserSysVar_29000"] = "SUCCESS_2.5";
            Mpu.Server.State["JOB_GetUserStrSysVar_399"] = "SUCCESS_roughing";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.job.GetUserSystemVariable(29000, out double value));
            Assert.Equal("JOB_GetUserSysVar_29000", Mpu.Sent);
            Assert.Equal(2.5, value);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.job.GetUserStringSystemVariable(399, out string text));
            Assert.Equal("JOB_GetUserStrSysVar_399", Mpu.Sent);
            Assert.Equal("roughing", text);
        }

        [Theory]
        [InlineData(99, 299)]
        [InlineData(160, 400)]
        [InlineData(28999, 299)]
        [InlineData(32000, 400)]
        public void UserSystemVariableOutOfRangeSendsNothing(int variable_number, int string_variable_number)
        {
            // Each row pairs a numeric and a string variable number that must be refused before
            // anything is sent. An unchanged Count proves that no command went out, and the out
            // values must come back as -1 and null.
            int count = Mpu.Count;

            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Mpu.Client.job.GetUserSystemVariable(variable_number, out double value));
            Assert.Equal(-1, value);
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Mpu.Client.job.GetUserStringSystemVariable(string_variable_number, out string text));
            Assert.Null(text);
            Assert.Equal(count, Mpu.Count);
        }
    }
}
