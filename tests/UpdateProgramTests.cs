/*
 * Checks that after DealJson fails on a non-JSON reply, DealJson given a LatestAppInfo keeps that
 * exact object in v_JsonInfo.latestAppInfo.
 */
using System.IO;
using UpdateProgram.RunningClass;
using UpdateProgram.ToolModel;
using Xunit;

namespace SelbeLix.Tests
{
    public class UpdateProgramTests
    {
        [Fact]
        public void AppInfoGivenAfterABadServerReplyIsKept()
        {
            Runner runner = new Runner(FromVServerTests.ServeOnce("not json"), Path.GetTempFileName());
            runner.DealJson();
            LatestAppInfo info = new LatestAppInfo { Url = "http://127.0.0.1/app.zip", Version = "2.0.0" };

            runner.DealJson(info);

            // Same checks that both refer to one object, not just that their fields are equal.
            Assert.Same(info, runner.v_JsonInfo.latestAppInfo);
        }
    }
}
