/*
 * Checks the path a DAO request takes to the test server and back. Each test stages a canned JSON
 * reply with Reply, sets any session fields the request reads, calls Execute, and then drives the
 * game loop with RunUntil until the callback fires or the queue empties. Assertions read the
 * mapped DTO, the session objects, the Server.Requests log in "METHOD path params" form and
 * Engine.Log. The nested classes at the end swap a ranking DAO's directory and CGI, or make its
 * connect step throw, to reach the other branches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 19: a request goes to its API, the reply is mapped to its DTO, failures reach the handler.
public class RequestTests : GameTest
{
    [Fact]
    public void LitDaoSendsSessionParamsAndMapsReply()
    {
        Reply("api/event/ranking", "{\"rank\": 12, \"event_point\": 3400, \"user_rank_list\": [{\"rank\": 1, \"name\": \"A\"}]}");
        // BorderId is set after the reply is staged but before Execute, and the expected request
        // line carries border_id=2. So the parameter is read when the request is built, not when
        // the DAO is created.
        SessionManager.EventRanking.BorderId = 2;
        EventRankingDto result = null;
        new EventRankingDao(dto => result = dto).Execute();

        // Execute does not answer at once. The callback runs only while RunUntil drives the loop,
        // so result stays null until then.
        Assert.True(RunUntil(() => result != null));
        Assert.Equal(12, result.rank);
        Assert.Equal("A", result.user_rank_list[0].name);
        Assert.Contains("POST /api/event/ranking border_id=2", Server.Requests);
    }

    [Fact]
    public void StatusUpdateTellsWhetherTheServerSentAnything()
    {
        // One list collects both results so the order of the two calls is kept. An empty object
        // maps to false, and one with status maps to true.
        var results = new List<bool>();
        Reply("api/status_update", "{}");
        new StatusUpdateDao(results.Add).Execute();
        Assert.True(RunUntil(() => results.Count == 1));
        // Staging the same path again replaces the reply before the second request is sent.
        Reply("api/status_update", "{\"status\": 1}");
        new StatusUpdateDao(results.Add).Execute();
        Assert.True(RunUntil(() => results.Count == 2));
        Assert.Equal(new[] { false, true }, results);
    }

    [Fact]
    public void TransferDaoMapsDictionaryKeysWithDefaults()
    {
        // The reply has only two keys. The test expects the missing NewTransferId to come back as
        // string.Empty rather than null.
        Reply("api/transfer_setting", "{\"new_dlap_uid\": \"u-9\", \"transfer_status\": 2}");
        SessionManager.Transfer.private_code = "ABC";
        SessionManager.Transfer.password = "pw";
        TransferDto result = null;
        new TransferDao(dto => result = dto).Execute();

        Assert.True(RunUntil(() => result != null));
        Assert.Equal("u-9", result.NewDlapUid);
        Assert.Equal(2, result.TransferStatus);
        Assert.Equal(string.Empty, result.NewTransferId);
        // Both session fields become parameters in the order private_code then password, joined
        // with &.
        Assert.Contains("POST /api/transfer_setting private_code=ABC&password=pw", Server.Requests);
    }

    [Fact]
    public void ConnectionFailureReachesHandlerAndCallbackGetsNull()
    {
        // No reply file: the server answers 404.
        System.IO.File.Delete(System.IO.Path.Combine(DataDir, "api/event/ranking.json"));
        var called = false;
        // result starts non-null, so the later Assert.Null shows the callback was handed null
        // rather than never reached.
        EventRankingDto result = new EventRankingDto();
        new EventRankingDao(dto => { called = true; result = dto; }).Execute();

        // The test waits on called because result ends up null on failure.
        Assert.True(RunUntil(() => called));
        Assert.Null(result);
        // The failure is seen only as a log line naming ConnectError.
        Assert.Contains(Engine.Log, line => line.Contains("ConnectError"));
    }

    [Fact]
    public void DaoSendsToItsCgisDirectoryWithGetParams()
    {
        // The reply is staged under v2/ because VersionedDirectory builds the URL from the server
        // root plus v2/ plus the CGI name.
        Reply("v2/event/ranking", "{\"rank\": 5}");
        EventRankingDto result = null;
        new VersionedRankingDao(dto => result = dto).Execute();

        Assert.True(RunUntil(() => result != null));
        Assert.Equal(5, result.rank);
        // GetParams from VersionedCgi yields v=2, and the method is still POST.
        Assert.Contains("POST /v2/event/ranking v=2", Server.Requests);
    }

    // A task whose connect throws ends through the handler, and the queue goes on.
    [Fact]
    public void QueueRunsOneTaskAtATimeInOrder()
    {
        Reply("api/event/ranking", "{\"rank\": 1}");
        Reply("api/event/border_check", "{}");
        var order = new List<string>();
        // This DAO is queued first and has no callback. Its exception must not stop the two tasks
        // queued after it.
        new ConnectFailingDao().Execute();
        new BorderCheckDao(dto => order.Add("border")).Execute();
        new EventRankingDao(dto => order.Add("ranking")).Execute();
        // None of the three tasks has run yet right after Execute, so the manager still holds
        // tasks.
        Assert.True(LANNEZO.Core.VFApiConnectManager.HasTask());

        Assert.True(RunUntil(() => order.Count == 2));
        Assert.Equal(new[] { "border", "ranking" }, order);
        // Only two requests reach the server because the failing task throws in OnConnect before
        // sending. Splitting on spaces picks out the path between the method and the params.
        Assert.Equal(new[] { "/api/event/border_check", "/api/event/ranking" }, Server.Requests.Select(r => r.Split(' ')[1]));
    }

    [Fact]
    public void ReplyFillsSessionObjects()
    {
        // reg_step is set before a reply that has no reg_step. This shows that fields missing from
        // event_common are left as they were rather than reset.
        SessionManager.EventCommon.reg_step = 30;
        Reply("api/event/ranking", "{\"rank\": 1, \"event_common\": {\"event_point\": 500, \"event_title\": \"T\"}, \"common\": {\"coin_count\": 7}}");
        EventRankingDto result = null;
        new EventRankingDao(dto => result = dto).Execute();

        Assert.True(RunUntil(() => result != null));
        Assert.Equal(500, SessionManager.EventCommon.event_point);
        Assert.Equal("T", SessionManager.EventCommon.event_title);
        Assert.Equal(30, SessionManager.EventCommon.reg_step);
        Assert.Equal(7, SessionManager.Common.coin_count);
    }

    [Fact]
    public void ReplyFailingSharedCheckDoesNotCallCallback()
    {
        // The reply carries error_message alongside event_common. The test expects neither the
        // callback nor the session update to happen.
        Reply("api/event/ranking", "{\"error_message\": \"closed\", \"event_common\": {\"event_point\": 9}}");
        var called = false;
        new EventRankingDao(dto => called = true).Execute();

        // With no callback to wait for, the wait ends once the queue is empty.
        Assert.True(RunUntil(() => !LANNEZO.Core.VFApiConnectManager.HasTask()));
        Assert.False(called);
        // event_point stays 0, so the shared check runs before the session objects are filled.
        Assert.Equal(0, SessionManager.EventCommon.event_point);
        Assert.Contains(Engine.Log, line => line.Contains("closed"));
    }

    class VersionedDirectory : LANNEZO.Core.IVFDirectory
    {
        /// <summary>
        /// ServerUrl plus v2/ plus the CGI name gives the v2/event/ranking path this test stages.
        /// </summary>
        public string GetPath(string name) { return SolteDor.Core.VCAppConfig.ServerUrl + "v2/" + name; }
    }

    class VersionedCgi : LANNEZO.Core.AbstractVFCgi
    {
        protected override LANNEZO.Core.IVFDirectory Directory { get { return new VersionedDirectory(); } }
        public override string Name { get { return "event/ranking"; } }
        public override LANNEZO.Core.VFJsonDictionary GetParams { get { return new LANNEZO.Core.VFJsonDictionary { { "v", 2 } }; } }
    }

    class VersionedRankingDao : EventRankingDao
    {
        public VersionedRankingDao(System.Action<EventRankingDto> callback) : base(callback) { }
        protected override LANNEZO.Core.IVFCgi Cgi { get { return new VersionedCgi(); } }
    }

    class ConnectFailingDao : EventRankingDao
    {
        public ConnectFailingDao() : base(null) { }
        /// <summary>
        /// Throws at the connect step with the ranking path and an empty error info, which drives
        /// the queue's failure branch.
        /// </summary>
        protected override void OnConnect() { throw new LANNEZO.Core.VFHttpConnectException("api/event/ranking", new SolteDor.ApiErrorInfo()); }
    }
}
