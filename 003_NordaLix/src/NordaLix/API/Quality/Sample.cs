using System;
using System.Data;
using System.Globalization;
using System.Xml;
using Fact.Common;
using NordaLix.Client.Interfaces;
using NordaLix.Client.MiddlewareAccess;

namespace NordaLix.API.Quality
{
    /// <summary>
    /// Static wrapper for the sample object of the middleware; each method creates its own
    /// middleware access instance and sends one XML command or read.
    /// </summary>
    public class Sample
    {
        /// <summary>
        /// Private constructor; all members are static.
        /// </summary>
        private Sample() { }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="entId">Entity Identifier: Defines what equipment did the sample (may differ from the context entity)</param>
        /// <param name="sampleName">Sample Name: Identifier of the sample</param>
        /// <param name="itemId">Item Identifier: Identifier of the item used for that inspection</param>
        /// <param name="woId">Work Order Identifier: Work order identifier</param>
        /// <param name="operId">Operation Identifier: Operation identifier, if different than the context operation.
        /// Can be used to indicate that the sample was take at different operation, using the inspection plan.</param>
        /// <param name="seqNo">Optional sequence number for ordering purposes.</param>
        /// <param name="contextEntId">Entity Identifier:  Entity identifier for context</param>
        /// <param name="contextItemId">Item Identifier: Item identifier for context</param>
        /// <param name="itemCategoryId">Item category identifier</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="contextOperId">Operation Identifier: Operation identifier for context (e.g., start or final operation, or the operation that triggered the sampling)</param>
        /// <param name="freqId">Frequency Identifier: Frequency identifier used to collect the process data</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="lotNo">Lot Number: Lot identifier</param>
        /// <param name="subLotNo">Sub-lot Number: Sub-lot identifier</param>
        /// <param name="requestedTimeLocal">Requested Time Local:  Time when the sample was requested</param>
        /// <param name="expiryTimeLocal">Expiry Time Local:  Time after which the sample task is considered expired</param>
        /// <param name="warningTimeLocal">Warning Time Local:  Time after which the sample was not yet, but should be, taken (warning time has passed)</param>
        /// <param name="pulledBy">Pulled By: User who pulled the sample</param>
        /// <param name="pulledTimeLocal">Pulled Time Local:  Time when the sample was pulled</param>
        /// <param name="final">Is the sample a final (officially distributible) sample</param>
        /// <param name="finalizedBy">Finalized By:  User who finalized the sample</param>
        /// <param name="finalizedAtLocal">Finalized At Local:  Time when the sample was finalized</param>
        /// <param name="verifiedBy">Verified By:  User who verified the sample</param>
        /// <param name="sampleStatus">Sample Status: Sample Status</param>
        /// <param name="sampleResult">Sample Result Code: 
        /// 1=Conforming:  Sample data was within the limits
        /// 2=Nonconforming:  Sample data was outside the limits
        /// 3=Not evaluated:  Sample results not yet evaluated
        /// 4=Error: Error while evaluating the sample results
        /// 5=Incomplete: Sample collection not completed (Note:  Any nonconforming outcome on a completed sample will have result code 2, which indicates that, regardless of whether the sample is complete or not, even if not all the claimed result data was collected yet, the sample has a nonconforming outcome).
        /// 6=Not conforming and no action required: Sample had a nonconforming outcome but no action is required (e.g., sample was part of a characterization training session or DOE).
        /// 7=Not conforming and justified: Sample had a nonconforming outcome, but a logical assignable cause was found and no further action required (e.g., sample did not follow the formal sampling plan for a justified reason).</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="lastEditComment">Last Edit Comment: Comment associated with the last edit</param>
        /// <param name="sampleId">Output: Sample Identifier: Unique identifier of the sample, generated by the system</param>
        /// <param name="lastEditAt">Last Edit At: Date when the last edit was committed to the database, in UTC time (date-time of the last update, or date-time of insertion if never updated)</param>
        public static void Add(
            int sessionId,
            int entId,
            DBString sampleName,
            DBString itemId,
            DBString woId,
            DBString operId,
            DBInt seqNo,
            DBInt contextEntId,
            DBString contextItemId,
            DBInt itemCategoryId,
            DBString processId,
            DBString contextOperId,
            DBInt freqId,
            DBString segmentRequirementId,
            DBString segmentResponseId,
            DBString lotNo,
            DBString subLotNo,
            DateTime requestedTimeLocal,
            DBDateTime expiryTimeLocal,
            DBDateTime warningTimeLocal,
            DBString pulledBy,
            DBDateTime pulledTimeLocal,
            bool? final,
            DBString finalizedBy,
            DBDateTime finalizedAtLocal,
            DBString verifiedBy,
            int sampleStatus,
            DBInt sampleResult,
            DBString spare1,
            DBString spare2,
            DBString spare3,
            DBString spare4,
            DBString lastEditComment,
            out int sampleId,
            out DateTime lastEditAt)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLExecBuilder(sessionId, "sample", "add");
            xml.AddParam("ent_id", entId);
            xml.AddParam("sample_name", sampleName);
            xml.AddParam("item_id", itemId);
            xml.AddParam("wo_id", woId);
            xml.AddParam("oper_id", operId);
            xml.AddParam("seq_no", seqNo);
            xml.AddParam("context_ent_id", contextEntId);
            xml.AddParam("context_item_id", contextItemId);
            xml.AddParam("item_category_id", itemCategoryId);
            xml.AddParam("process_id", processId);
            xml.AddParam("context_oper_id", contextOperId);
            xml.AddParam("freq_id", freqId);
            xml.AddParam("segment_requirement_id", segmentRequirementId);
            xml.AddParam("segment_response_id", segmentResponseId);
            xml.AddParam("lot_no", lotNo);
            xml.AddParam("sublot_no", subLotNo);
            xml.AddParam("requested_time_local", requestedTimeLocal);
            xml.AddParam("expiry_time_local", expiryTimeLocal);
            xml.AddParam("warning_time_local", warningTimeLocal);
            xml.AddParam("pulled_by", pulledBy);
            xml.AddParam("pulled_time_local", pulledTimeLocal);
            xml.AddParam("final", final);
            xml.AddParam("finalized_by", finalizedBy);
            xml.AddParam("finalized_at_local", finalizedAtLocal);
            xml.AddParam("verified_by", verifiedBy);
            xml.AddParam("sample_status", sampleStatus);
            xml.AddParam("sample_result", sampleResult);
            xml.AddParam("spare1", spare1);
            xml.AddParam("spare2", spare2);
            xml.AddParam("spare3", spare3);
            xml.AddParam("spare4", spare4);
            xml.AddParam("last_edit_comment", lastEditComment);

            // The middleware returns both the generated sample id and the insert time; keep
            // lastEditAt for the first Update or Cancel of the new sample.
            mwa.SendXMLCmd(xml.Xml, out sampleId, out lastEditAt);
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        public static void Delete(
            int sessionId,
            int sampleId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLExecBuilder(sessionId, "sample", "delete");
            xml.AddParam("sample_id", sampleId);

            mwa.SendXMLCmd(xml.Xml);
        }

        /// <summary>
        /// Gets all
        /// </summary>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample, auto generated by the system</param>
        /// <param name="entId">Entity Identifier: Defines what equipment did the sample (may differ from the context entity)</param>
        /// <param name="sampleName">Sample Name: Identifier of the sample</param>
        /// <param name="itemId">Item Identifier: Identifier of the item used for that inspection</param>
        /// <param name="woId">Work Order Identifier: Work order identifier</param>
        /// <param name="operId">Operation Identifier: Operation identifier, if different than the context operation.
        /// Can be used to indicate that the sample was take at different operation, using the inspection plan.</param>
        /// <param name="seqNo">Optional sequence number for ordering</param>
        /// <param name="contextEntId">Entity Identifier:  Entity identifier for context</param>
        /// <param name="contextItemId">Item Identifier: Item identifier for context</param>
        /// <param name="itemCategoryId">Item category identifier</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="contextOperId">Operation Identifier: Operation identifier for context (e.g., start or final operation, or the operation that triggered the sampling)</param>
        /// <param name="freqId">Frequency Identifier: Frequency identifier used to collect the process data</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="lotNo">Lot Number: Lot identifier</param>
        /// <param name="subLotNo">Sub-lot Number: Sub-lot identifier</param>
        /// <param name="requestedTime">Requested Time Local:  Time when the sample was requested</param>
        /// <param name="expiryTime">Expiry Time Local:  Time after which the sample task is considered expired</param>
        /// <param name="warningTime">Warning Time Local:  Time after which the sample was not yet, but should be, taken (warning time has passed)</param>
        /// <param name="pulledBy">Pulled By: User who pulled the sample</param>
        /// <param name="pulledTime">Pulled Time Local:  Time when the sample was pulled</param>
        /// <param name="final">Is the sample a final (officially distributible) sample</param>
        /// <param name="finalizedBy">Finalized By:  User who finalized the sample</param>
        /// <param name="finalizedAt">Finalized At Local:  Time when the sample was finalized</param>
        /// <param name="verifiedBy">Verified By:  User who verified the sample</param>
        /// <param name="sampleStatus">Sample Status: Sample Status</param>
        /// <param name="sampleResult">
        /// Sample Result Code: 
        /// 1=Conforming:  Sample data was within the limits
        /// 2=Nonconforming:  Sample data was outside the limits
        /// 3=Not evaluated:  Sample results not yet evaluated
        /// 4=Error: Error while evaluating the sample results
        /// 5=Incomplete: Sample collection not completed (Note:  Any nonconforming outcome on a completed sample will have result code 2, which indicates that, regardless of whether the sample is complete or not, even if not all the claimed result data was collected yet, the sample has a nonconforming outcome).
        /// 6=Not conforming and no action required: Sample had a nonconforming outcome but no action is required (e.g., sample was part of a characterization training session or DOE).
        /// 7=Not conforming and justified: Sample had a nonconforming outcome, but a logical assignable cause was found and no further action required (e.g., sample did not follow the formal sampling plan for a justified reason).
        /// </param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="priority">Sample priority: if empty, uses the priority associated with the sampling characteristic/spec at the time the sample was first created.</param>
        /// <param name="lastEditBy">Last Edit By: Operator/User who made the last edit to the database.</param>
        /// <param name="lastEditAt">Last Edit At: Date when the last edit was committed to the database, in UTC time (date-time of the last update, or date-time of insertion if never updated)</param>
        /// <returns>Dataset &lt;result&gt; &lt;sample sample_id,ent_id,sample_name,item_id,wo_id,oper_id,seq_no,context_ent_id,context_item_id,item_category_id,process_id,context_oper_id,freq_id,segment_requirement_id,segment_response_id,lot_no,sublot_no,requested_time_local,expiry_time_local,warning_time_local,pulled_by,pulled_time_local,final,finalized_by,finalized_at_local,verified_by,sample_status,sample_result,spare1,spare2,spare3,spare4, priority,last_edit_by,last_edit_at /&gt; &lt;/result&gt;</returns>
        public static DataSet GetAll(
            int? sampleId,
            int? entId,
            string sampleName,
            string itemId,
            string woId,
            string operId,
            int? seqNo,
            int? contextEntId,
            string contextItemId,
            int? itemCategoryId,
            string processId,
            string contextOperId,
            int? freqId,
            string segmentRequirementId,
            string segmentResponseId,
            string lotNo,
            string subLotNo,
            DateTime? requestedTime,
            DateTime? expiryTime,
            DateTime? warningTime,
            string pulledBy,
            DateTime? pulledTime,
            bool? final,
            string finalizedBy,
            DateTime? finalizedAt,
            string verifiedBy,
            int? sampleStatus,
            int? sampleResult,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            int? priority,
            string lastEditBy,
            DateTime? lastEditAt)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();
            DataSet ds;

            // GetAll reads with filters named requested_time, expiry_time and so on, without the
            // _local suffix used when writing.
            var xml = new XMLReadBuilder("sample", "getall");
            xml.AddFilter("sample_id", sampleId);
            xml.AddFilter("ent_id", entId);
            xml.AddFilter("sample_name", sampleName);
            xml.AddFilter("item_id", itemId);
            xml.AddFilter("wo_id", woId);
            xml.AddFilter("oper_id", operId);
            xml.AddFilter("seq_no", seqNo);
            xml.AddFilter("context_ent_id", contextEntId);
            xml.AddFilter("context_item_id", contextItemId);
            xml.AddFilter("item_category_id", itemCategoryId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("context_oper_id", contextOperId);
            xml.AddFilter("freq_id", freqId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("lot_no", lotNo);
            xml.AddFilter("sublot_no", subLotNo);
            xml.AddFilter("requested_time", requestedTime);
            xml.AddFilter("expiry_time", expiryTime);
            xml.AddFilter("warning_time", warningTime);
            xml.AddFilter("pulled_by", pulledBy);
            xml.AddFilter("pulled_time", pulledTime);
            xml.AddFilter("final", final);
            xml.AddFilter("finalized_by", finalizedBy);
            xml.AddFilter("finalized_at", finalizedAt);
            xml.AddFilter("verified_by", verifiedBy);
            xml.AddFilter("sample_status", sampleStatus);
            xml.AddFilter("sample_result", sampleResult);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("priority", priority);
            xml.AddFilter("last_edit_by", lastEditBy);
            xml.AddFilter("last_edit_at", lastEditAt);

            ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Gets data by filter
        /// </summary>
        /// <param name="sampleName">Sample Name: Identifier of the sample</param>
        /// <param name="sampleTimeStart">Earliest time the sample was collected (UTC), uses expiry time for sorting / filtering; leave empty to include everything starting at the beginning of time</param>
        /// <param name="sampleTimeEnd">Latest time the sample was collected (UTC), uses expiry time for sorting / filtering; leave empty to include everything from now on</param>
        /// <param name="status">Sample status tag; leave empty to include all</param>
        /// <param name="userId">User ID; leave empty to include all</param>
        /// <param name="entId">Entity ID; leave empty to include all</param>
        /// <param name="itemId">Item ID; leave empty to include all</param>
        /// <param name="itemCategoryId">Item category ID; leave empty to include all</param>
        /// <param name="woId">Work order ID; leave empty to include all</param>
        /// <param name="operId">Operation ID; leave empty to include all</param>
        /// <param name="seqNo">Line sequence number; leave empty to include any line value</param>
        /// <returns>Dataset &lt;result&gt; &lt;sample ... /&gt; &lt;/result&gt;</returns>
        public static DataSet GetByFilter(
            string sampleName,
            DateTime? sampleTimeStart,
            DateTime? sampleTimeEnd,
            string status,
            string userId,
            int? entId,
            string itemId,
            int? itemCategoryId,
            string woId,
            string operId,
            int? seqNo)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();
            DataSet ds = null;

            // The mixed-case command name is sent as written.
            var xml = new XMLReadBuilder("sample", "GetByFilter");
            xml.AddFilter("sample_name", sampleName);
            xml.AddFilter("sample_time_start", sampleTimeStart);
            xml.AddFilter("sample_time_end", sampleTimeEnd);
            xml.AddFilter("status", status);
            xml.AddFilter("user_id", userId);
            xml.AddFilter("ent_id", entId);
            xml.AddFilter("item_id", itemId);
            xml.AddFilter("item_category_id", itemCategoryId);
            xml.AddFilter("wo_id", woId);
            xml.AddFilter("oper_id", operId);
            xml.AddFilter("seq_no", seqNo);

            ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Gets by key
        /// </summary>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <returns>Dataset &lt;result&gt; &lt;sample sample_id,ent_id,sample_name,item_id,wo_id,oper_id,seq_no,context_ent_id,context_item_id,item_category_id,process_id,context_oper_id,freq_id,segment_requirement_id,segment_response_id,lot_no,sublot_no,requested_time_local,expiry_time_local,warning_time_local,pulled_by,pulled_time_local,final,finalized_by,finalized_at_local,verified_by,sample_status,sample_result,spare1,spare2,spare3,spare4,last_edit_by,last_edit_at /&gt; &lt;/result&gt;</returns>
        public static DataSet GetByKey(int sampleId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();
            DataSet ds;

            var xml = new XMLReadBuilder("sample", "getbykey");
            xml.AddFilter("sample_id", sampleId);

            ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Gets chars and results for a given sample
        /// </summary>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <returns>Dataset &lt;result&gt; &lt;chars char_id, char_name, qm_spec_id, nom, usl, lsl, unit, spec_conforming /&gt; &lt;results sample_id, char_id, seq_no, numeric_value, numeric_usl, numeric_lsl, discrete_value, step_id, size_num, last_edit_comment, last_edit_by, last_edit_at /&gt; &lt;/result&gt;</returns>
        public static DataSet GetChars(int sampleId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();
            DataSet ds;

            // The result holds two tables, chars and results, per the returned layout.
            var xml = new XMLReadBuilder("sample", "GetChars");
            xml.AddFilter("sample_id", sampleId);

            ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Flags a sample as pulled
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <param name="pulledBy">User who pulled the sample</param>
        /// <param name="pulledTime">Timestamp, by default current time</param>
        public static void SetSamplePulled(int sessionId, int sampleId, string pulledBy, DateTime? pulledTime)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // The Pull command name differs in casing from the lowercase add and delete commands;
            // it is sent exactly as written.
            var xml = new XMLExecBuilder(sessionId, "sample", "Pull");
            xml.AddParam("sample_id", sampleId);
            xml.AddParam("pulled_by", pulledBy);
            xml.AddParam("pulled_time_local", pulledTime);

            mwa.SendXMLCmd(xml.Xml);
        }

        /// <summary>
        /// Flags a sample as "unpulled" / back to draft
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        public static void SetSampleUnpulled(int sessionId, int sampleId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLExecBuilder(sessionId, "sample", "Unpull");
            xml.AddParam("sample_id", sampleId);

            mwa.SendXMLCmd(xml.Xml);
        }

        /// <summary>
        /// Flags a sample as final or back to draft
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <param name="final">Is the sample final or back to draft?</param>
        /// <param name="finalizedBy">User who finalized / unfinalized the sample</param>
        /// <param name="finalizedAt">Timestamp, by default current time</param>
        public static void ToggleSampleFinalFlag(int sessionId, int sampleId, bool final, string finalizedBy, DateTime? finalizedAt)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // Finalizing sends the user and time under user_id and event_date_time, not
            // finalized_by and finalized_at_local as Add and Update do.
            var xml = new XMLExecBuilder(sessionId, "sample", "Final");
            xml.AddParam("sample_id", sampleId);
            xml.AddParam("final", final);
            // finalizedBy is sent as user_id for the Final command.
            xml.AddParam("user_id", finalizedBy);
            xml.AddParam("event_date_time", finalizedAt);

            mwa.SendXMLCmd(xml.Xml);
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <param name="entId">Entity Identifier: Defines what equipment did the sample (may differ from the context entity)</param>
        /// <param name="sampleName">Sample Name: Identifier of the sample</param>
        /// <param name="itemId">Item Identifier: Identifier of the item used for that inspection</param>
        /// <param name="woId">Work Order Identifier: Work order identifier</param>
        /// <param name="operId">Operation Identifier: Operation identifier, if different than the context operation.
        /// Can be used to indicate that the sample was take at different operation, using the inspection plan.</param>
        /// <param name="seqNo">Sequence number for ordering purposes</param>
        /// <param name="contextEntId">Entity Identifier:  Entity identifier for context</param>
        /// <param name="contextItemId">Item Identifier: Item identifier for context</param>
        /// <param name="itemCategoryId">Item category identifier</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="contextOperId">Operation Identifier: Operation identifier for context (e.g., start or final operation, or the operation that triggered the sampling)</param>
        /// <param name="freqId">Frequency Identifier: Frequency identifier used to collect the process data</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="lotNo">Lot Number: Lot identifier</param>
        /// <param name="subLotNo">Sub-lot Number: Sub-lot identifier</param>
        /// <param name="requestedTimeLocal">Requested Time Local:  Time when the sample was requested</param>
        /// <param name="expiryTimeLocal">Expiry Time Local:  Time after which the sample task is considered expired</param>
        /// <param name="warningTimeLocal">Warning Time Local:  Time after which the sample was not yet, but should be, taken (warning time has passed)</param>
        /// <param name="pulledBy">Pulled By: User who pulled the sample</param>
        /// <param name="pulledTimeLocal">Pulled Time Local:  Time when the sample was pulled</param>
        /// <param name="final">true = Is the sample a final (officially distributible) sample</param>
        /// <param name="finalizedBy">Finalized By:  User who finalized the sample</param>
        /// <param name="finalizedAtLocal">Finalized At Local:  Time when the sample was finalized</param>
        /// <param name="verifiedBy">Verified By:  User who verified the sample</param>
        /// <param name="sampleStatus">Sample Status: Sample Status</param>
        /// <param name="sampleResult">
        /// Sample Result Code: 
        /// 1=Conforming:  Sample data was within the limits
        /// 2=Nonconforming:  Sample data was outside the limits
        /// 3=Not evaluated:  Sample results not yet evaluated
        /// 4=Error: Error while evaluating the sample results
        /// 5=Incomplete: Sample collection not completed (Note:  Any nonconforming outcome on a completed sample will have result code 2, which indicates that, regardless of whether the sample is complete or not, even if not all the claimed result data was collected yet, the sample has a nonconforming outcome).
        /// 6=Not conforming and no action required: Sample had a nonconforming outcome but no action is required (e.g., sample was part of a characterization training session or DOE).
        /// 7=Not conforming and justified: Sample had a nonconforming outcome, but a logical assignable cause was found and no further action required (e.g., sample did not follow the formal sampling plan for a justified reason).
        /// </param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="lastEditComment">Last Edit Comment: Comment associated with the last edit</param>
        /// <param name="lastEditAt">Last Edit At: Tag that makes sure this record is up to date, associated with the last data retrieved (date-time of the last update, or date-time of insertion if never updated)</param>
        public static void Update(
            int sessionId,
            int sampleId,
            int entId,
            DBString sampleName,
            DBString itemId,
            DBString woId,
            DBString operId,
            DBInt seqNo,
            DBInt contextEntId,
            DBString contextItemId,
            DBInt itemCategoryId,
            DBString processId,
            DBString contextOperId,
            DBInt freqId,
            DBString segmentRequirementId,
            DBString segmentResponseId,
            DBString lotNo,
            DBString subLotNo,
            DateTime requestedTimeLocal,
            DBDateTime expiryTimeLocal,
            DBDateTime warningTimeLocal,
            DBString pulledBy,
            DBDateTime pulledTimeLocal,
            bool final,
            DBString finalizedBy,
            DBDateTime finalizedAtLocal,
            DBString verifiedBy,
            int sampleStatus,
            DBInt sampleResult,
            DBString spare1,
            DBString spare2,
            DBString spare3,
            DBString spare4,
            DBString lastEditComment,
            ref DateTime lastEditAt)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // Update sends every field, so a caller must supply current values for any field it
            // does not mean to change; UpdateSpecific takes nullable parameters for that case.
            var xml = new XMLExecBuilder(sessionId, "sample", StdWriteCommands.Update);
            xml.AddParam("sample_id", sampleId);
            xml.AddParam("ent_id", entId);
            xml.AddParam("sample_name", sampleName);
            xml.AddParam("item_id", itemId);
            xml.AddParam("wo_id", woId);
            xml.AddParam("oper_id", operId);
            xml.AddParam("seq_no", seqNo);
            xml.AddParam("context_ent_id", contextEntId);
            xml.AddParam("context_item_id", contextItemId);
            xml.AddParam("item_category_id", itemCategoryId);
            xml.AddParam("process_id", processId);
            xml.AddParam("context_oper_id", contextOperId);
            xml.AddParam("freq_id", freqId);
            xml.AddParam("segment_requirement_id", segmentRequirementId);
            xml.AddParam("segment_response_id", segmentResponseId);
            xml.AddParam("lot_no", lotNo);
            xml.AddParam("sublot_no", subLotNo);
            xml.AddParam("requested_time_local", requestedTimeLocal);
            xml.AddParam("expiry_time_local", expiryTimeLocal);
            xml.AddParam("warning_time_local", warningTimeLocal);
            xml.AddParam("pulled_by", pulledBy);
            xml.AddParam("pulled_time_local", pulledTimeLocal);
            xml.AddParam("final", final);
            xml.AddParam("finalized_by", finalizedBy);
            xml.AddParam("finalized_at_local", finalizedAtLocal);
            xml.AddParam("verified_by", verifiedBy);
            xml.AddParam("sample_status", sampleStatus);
            xml.AddParam("sample_result", sampleResult);
            xml.AddParam("spare1", spare1);
            xml.AddParam("spare2", spare2);
            xml.AddParam("spare3", spare3);
            xml.AddParam("spare4", spare4);
            xml.AddParam("last_edit_comment", lastEditComment);
            // The caller's last known edit time goes out as a concurrency tag, and the same
            // variable is overwritten with the new value the middleware returns.
            xml.AddParam("last_edit_at", lastEditAt);

            // After a successful update lastEditAt holds the server's new edit time, which must be
            // passed to the next update of this sample.
            mwa.SendXMLCmd(xml.Xml, out lastEditAt);
        }

        /// <summary>
        /// Update specific
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <param name="entId">Entity Identifier: Defines what equipment did the sample (may differ from the context entity)</param>
        /// <param name="sampleName">Sample Name: Identifier of the sample</param>
        /// <param name="itemId">Item Identifier: Identifier of the item used for that inspection</param>
        /// <param name="woId">Work Order Identifier: Work order identifier</param>
        /// <param name="operId">Operation Identifier: Operation identifier, if different than the context operation.
        /// Can be used to indicate that the sample was take at different operation, using the inspection plan.</param>
        /// <param name="seqNo">Sequence number for ordering purposes</param>
        /// <param name="contextEntId">Entity Identifier:  Entity identifier for context</param>
        /// <param name="contextItemId">Item Identifier: Item identifier for context</param>
        /// <param name="itemCategoryId">Item category identifier</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="contextOperId">Operation Identifier: Operation identifier for context (e.g., start or final operation, or the operation that triggered the sampling)</param>
        /// <param name="freqId">Frequency Identifier: Frequency identifier used to collect the process data</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="lotNo">Lot Number: Lot identifier</param>
        /// <param name="subLotNo">Sub-lot Number: Sub-lot identifier</param>
        /// <param name="requestedTimeLocal">Requested Time Local:  Time when the sample was requested</param>
        /// <param name="expiryTimeLocal">Expiry Time Local:  Time after which the sample task is considered expired</param>
        /// <param name="warningTimeLocal">Warning Time Local:  Time after which the sample was not yet, but should be, taken (warning time has passed)</param>
        /// <param name="pulledBy">Pulled By: User who pulled the sample</param>
        /// <param name="pulledTimeLocal">Pulled Time Local:  Time when the sample was pulled</param>
        /// <param name="final">true = Is the sample a final (officially distributible) sample</param>
        /// <param name="finalizedBy">Finalized By:  User who finalized the sample</param>
        /// <param name="finalizedAtLocal">Finalized At Local:  Time when the sample was finalized</param>
        /// <param name="verifiedBy">Verified By:  User who verified the sample</param>
        /// <param name="sampleStatus">Sample Status: Sample Status</param>
        /// <param name="sampleResult">
        /// Sample Result Code: 
        /// 1=Conforming:  Sample data was within the limits
        /// 2=Nonconforming:  Sample data was outside the limits
        /// 3=Not evaluated:  Sample results not yet evaluated
        /// 4=Error: Error while evaluating the sample results
        /// 5=Incomplete: Sample collection not completed (Note:  Any nonconforming outcome on a completed sample will have result code 2, which indicates that, regardless of whether the sample is complete or not, even if not all the claimed result data was collected yet, the sample has a nonconforming outcome).
        /// 6=Not conforming and no action required: Sample had a nonconforming outcome but no action is required (e.g., sample was part of a characterization training session or DOE).
        /// 7=Not conforming and justified: Sample had a nonconforming outcome, but a logical assignable cause was found and no further action required (e.g., sample did not follow the formal sampling plan for a justified reason).
        /// </param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="lastEditComment">Last Edit Comment: Comment associated with the last edit</param>
        /// <param name="lastEditAt">Last Edit At: Tag that makes sure this record is up to date, associated with the last data retrieved (date-time of the last update, or date-time of insertion if never updated)</param>
        public static void UpdateSpecific(
            int sessionId,
            int sampleId,
            int? entId,
            DBString sampleName,
            DBString itemId,
            DBString woId,
            DBString operId,
            DBInt seqNo,
            DBInt contextEntId,
            DBString contextItemId,
            DBInt itemCategoryId,
            DBString processId,
            DBString contextOperId,
            DBInt freqId,
            DBString segmentRequirementId,
            DBString segmentResponseId,
            DBString lotNo,
            DBString subLotNo,
            DateTime? requestedTimeLocal,
            DBDateTime expiryTimeLocal,
            DBDateTime warningTimeLocal,
            DBString pulledBy,
            DBDateTime pulledTimeLocal,
            bool? final,
            DBString finalizedBy,
            DBDateTime finalizedAtLocal,
            DBString verifiedBy,
            int? sampleStatus,
            DBInt sampleResult,
            DBString spare1,
            DBString spare2,
            DBString spare3,
            DBString spare4,
            DBString lastEditComment,
            ref DateTime? lastEditAt)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // The UpdateSpecific command is used with nullable arguments so that fields passed as
            // null can be left unchanged, as Cancel relies on.
            var xml = new XMLExecBuilder(sessionId, "sample", StdWriteCommands.UpdateSpecific);
            xml.AddParam("sample_id", sampleId);
            xml.AddParam("ent_id", entId);
            xml.AddParam("sample_name", sampleName);
            xml.AddParam("item_id", itemId);
            xml.AddParam("wo_id", woId);
            xml.AddParam("oper_id", operId);
            xml.AddParam("seq_no", seqNo);
            xml.AddParam("context_ent_id", contextEntId);
            xml.AddParam("context_item_id", contextItemId);
            xml.AddParam("item_category_id", itemCategoryId);
            xml.AddParam("process_id", processId);
            xml.AddParam("context_oper_id", contextOperId);
            xml.AddParam("freq_id", freqId);
            xml.AddParam("segment_requirement_id", segmentRequirementId);
            xml.AddParam("segment_response_id", segmentResponseId);
            xml.AddParam("lot_no", lotNo);
            xml.AddParam("sublot_no", subLotNo);
            xml.AddParam("requested_time_local", requestedTimeLocal);
            xml.AddParam("expiry_time_local", expiryTimeLocal);
            xml.AddParam("warning_time_local", warningTimeLocal);
            xml.AddParam("pulled_by", pulledBy);
            xml.AddParam("pulled_time_local", pulledTimeLocal);
            xml.AddParam("final", final);
            xml.AddParam("finalized_by", finalizedBy);
            xml.AddParam("finalized_at_local", finalizedAtLocal);
            xml.AddParam("verified_by", verifiedBy);
            xml.AddParam("sample_status", sampleStatus);
            xml.AddParam("sample_result", sampleResult);
            xml.AddParam("spare1", spare1);
            xml.AddParam("spare2", spare2);
            xml.AddParam("spare3", spare3);
            xml.AddParam("spare4", spare4);
            xml.AddParam("last_edit_comment", lastEditComment);
            xml.AddParam("last_edit_at", lastEditAt);

            // The middleware call returns a non-nullable DateTime, so it lands in a local first
            // and is then copied back into the nullable ref parameter.
            DateTime mydate;

            mwa.SendXMLCmd(xml.Xml, out mydate);
            lastEditAt = mydate;
        }

        /// <summary>
        /// Gets the characteristic data by filter
        /// </summary>
        /// <param name="characteristicId">The characteristic id</param>
        /// <param name="entityId">The entity id</param>
        /// <param name="item">Use % for wild cards as needed</param>
        /// <param name="itemCategoryId">The item category id</param>
        /// <param name="workOrderId">Use % for wild cards as needed</param>
        /// <param name="operationId">Use % for wild cards as needed</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="startTime">Optional start time</param>
        /// <param name="endTime">Optional end time</param>
        /// <returns>Dataset &lt;result&gt;&lt;click sample_id=... received_at= created_at= sample_name= char_name=... ent_name= item_id= ...sample_status= completed_spec= numeric_value= charting_usl= charting_lsl= chart_primary= chart_secondary= chart_tertiary= alert_1= /&gt;&lt;/result&gt;</returns>
        public static DataSet GetChartTypeByFilter(
            int characteristicId,
            int? entityId,
            string item,
            int? itemCategoryId,
            string workOrderId,
            string operationId,
            string processId,
            string segmentRequirementId,
            string segmentResponseId,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? startTime,
            DateTime? endTime)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLReadBuilder("sample", "GetChartTypeByFilter");
            xml.AddFilter("char_id", characteristicId);
            xml.AddFilter("ent_id", entityId);
            xml.AddFilter("item", item);
            xml.AddFilter("item_category_id", itemCategoryId);
            xml.AddFilter("wo_id", workOrderId);
            xml.AddFilter("oper_id", operationId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("start_time", startTime);
            xml.AddFilter("end_time", endTime);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Gets the characteristic data by filter
        /// </summary>
        /// <param name="characteristicName">The characteristic name</param>
        /// <param name="siteName">Site Name - Is optional</param>
        /// <param name="entityName">The entity name</param>
        /// <param name="item">Use % for wild cards as needed</param>
        /// <param name="itemCategoryName">Item Category Name - Is optional</param>
        /// <param name="workOrderId">Use % for wild cards as needed</param>
        /// <param name="operationId">Use % for wild cards as needed</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="startTime">Optional start time</param>
        /// <param name="endTime">Optional end time</param>
        /// <returns>Dataset &lt;result&gt;&lt;click sample_id=... received_at= created_at= sample_name= char_name=... ent_name= item_id= ...sample_status= completed_spec= numeric_value= charting_usl= charting_lsl= chart_primary= chart_secondary= chart_tertiary= alert_1= /&gt;&lt;/result&gt;</returns>
        public static DataSet GetChartTypeByFilter(
            string characteristicName,
            string siteName,
            string entityName,
            string item,
            string itemCategoryName,
            string workOrderId,
            string operationId,
            string processId,
            string segmentRequirementId,
            string segmentResponseId,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? startTime,
            DateTime? endTime)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // The name-based overload sends a different command, GetChartTypeByNameFilter, with
            // name filters in place of ids.
            var xml = new XMLReadBuilder("sample", "GetChartTypeByNameFilter");
            xml.AddFilter("char_name", characteristicName);
            xml.AddFilter("site_name", siteName);
            xml.AddFilter("ent_name", entityName);
            xml.AddFilter("item", item);
            xml.AddFilter("item_category_name", itemCategoryName);
            xml.AddFilter("wo_id", workOrderId);
            xml.AddFilter("oper_id", operationId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("start_time", startTime);
            xml.AddFilter("end_time", endTime);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Get chart data
        /// </summary>
        /// <param name="characteristicId">The characteristic id</param>
        /// <param name="entityId">The entity id</param>
        /// <param name="item">Use % for wild cards as needed</param>
        /// <param name="itemCategoryId">The item category id</param>
        /// <param name="workOrderId">Use % for wild cards as needed</param>
        /// <param name="operationId">Use % for wild cards as needed</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="startTime">Optional start time</param>
        /// <param name="endTime">Optional end time</param>
        /// <param name="numberOfPoints">Number of points per chart (a custom function may override behaviors)</param>
        /// <param name="chartType">Chart Configuration, modified after chart call, any value above 9999 is considered custom and often revises all behaviors</param>
        /// <returns>Dataset &lt;result&gt;&lt;click sample_id=... received_at= created_at= sample_name= char_name=... ent_name= item_id= ...sample_status= completed_spec= numeric_value= charting_usl= charting_lsl= chart_primary= chart_secondary= chart_tertiary= alert_1= /&gt;&lt;/result&gt;</returns>
        public static DataSet GetChartDataByFilter(
            int characteristicId,
            int? entityId,
            string item,
            int? itemCategoryId,
            string workOrderId,
            string operationId,
            string processId,
            string segmentRequirementId,
            string segmentResponseId,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? startTime,
            DateTime? endTime,
            int? numberOfPoints,
            int chartType)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLReadBuilder("sample", "GetChartDataByFilter");
            xml.AddFilter("char_id", characteristicId);
            xml.AddFilter("ent_id", entityId);
            xml.AddFilter("item", item);
            xml.AddFilter("item_category_id", itemCategoryId);
            xml.AddFilter("wo_id", workOrderId);
            xml.AddFilter("oper_id", operationId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("start_time", startTime);
            xml.AddFilter("end_time", endTime);
            // A null point count is passed through to the filter builder as-is.
            xml.AddFilter("num_points", numberOfPoints);
            // chartType is a plain int, so a chart_type filter is always sent; values above 9999
            // are custom according to the parameter description.
            xml.AddFilter("chart_type", chartType);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Get chart data
        /// </summary>
        /// <param name="characteristicName">The characteristic Name</param>
        /// <param name="siteName">Site Name - Is optional</param>
        /// <param name="entityName">Entity Name - Is optional</param>
        /// <param name="item">Use % for wild cards as needed</param>
        /// <param name="itemCategoryName">Item category name - Is optional</param>
        /// <param name="workOrderId">Use % for wild cards as needed</param>
        /// <param name="operationId">Use % for wild cards as needed</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="startTime">Optional start time</param>
        /// <param name="endTime">Optional end time</param>
        /// <param name="numberOfPoints">Number of points per chart (a custom function may override behaviors)</param>
        /// <param name="chartType">Chart Configuration, modified after chart call, any value above 9999 is considered custom and often revises all behaviors</param>
        /// <returns>Dataset &lt;result&gt;&lt;click sample_id=... received_at= created_at= sample_name= char_name=... ent_name= item_id= ...sample_status= completed_spec= numeric_value= charting_usl= charting_lsl= chart_primary= chart_secondary= chart_tertiary= alert_1= /&gt;&lt;/result&gt;</returns>
        public static DataSet GetChartDataByFilter(
            string characteristicName,
            string siteName,
            string entityName,
            string item,
            string itemCategoryName,
            string workOrderId,
            string operationId,
            string processId,
            string segmentRequirementId,
            string segmentResponseId,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? startTime,
            DateTime? endTime,
            int? numberOfPoints,
            int chartType)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // The name-based overload uses the GetChartDataByNameFilter command with char_name,
            // site_name, ent_name and item_category_name.
            var xml = new XMLReadBuilder("sample", "GetChartDataByNameFilter");
            xml.AddFilter("char_name", characteristicName);
            xml.AddFilter("site_name", siteName);
            xml.AddFilter("ent_name", entityName);
            xml.AddFilter("item", item);
            xml.AddFilter("item_category_name", itemCategoryName);
            xml.AddFilter("wo_id", workOrderId);
            xml.AddFilter("oper_id", operationId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("start_time", startTime);
            xml.AddFilter("end_time", endTime);
            xml.AddFilter("num_points", numberOfPoints);
            xml.AddFilter("chart_type", chartType);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Get chart data
        /// </summary>
        /// <param name="characteristicId">The characteristic id</param>
        /// <param name="entityId">The entity id</param>
        /// <param name="item">Use % for wild cards as needed</param>
        /// <param name="itemCategoryId">The item category id</param>
        /// <param name="workOrderId">Use % for wild cards as needed</param>
        /// <param name="operationId">Use % for wild cards as needed</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="startTime">Optional start time</param>
        /// <param name="endTime">Optional end time</param>
        /// <param name="numberOfPoints">Number of points per chart (a custom function may override behaviors)</param>
        /// <param name="chartType">Chart Configuration, modified after chart call, any value above 9999 is considered custom and often revises all behaviors</param>
        /// <param name="lastCreatedAtUtc">The date that is very old</param>
        /// <returns>Dataset &lt;result&gt;&lt;click sample_id=... received_at= created_at= sample_name= char_name=... ent_name= item_id= ...sample_status= completed_spec= numeric_value= charting_usl= charting_lsl= chart_primary= chart_secondary= chart_tertiary= alert_1= /&gt;&lt;/result&gt;</returns>
        public static DataSet GetChartDataByFilter(
            int characteristicId,
            int? entityId,
            string item,
            int? itemCategoryId,
            string workOrderId,
            string operationId,
            string processId,
            string segmentRequirementId,
            string segmentResponseId,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? startTime,
            DateTime? endTime,
            int? numberOfPoints,
            int chartType,
            DateTime lastCreatedAtUtc)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // Same command as the overload without lastCreatedAtUtc; the only difference is the
            // added last_created_at_utc filter.
            var xml = new XMLReadBuilder("sample", "GetChartDataByFilter");
            xml.AddFilter("char_id", characteristicId);
            xml.AddFilter("ent_id", entityId);
            xml.AddFilter("item", item);
            xml.AddFilter("item_category_id", itemCategoryId);
            xml.AddFilter("wo_id", workOrderId);
            xml.AddFilter("oper_id", operationId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("start_time", startTime);
            xml.AddFilter("end_time", endTime);
            xml.AddFilter("num_points", numberOfPoints);
            xml.AddFilter("chart_type", chartType);
            // lastCreatedAtUtc is a non-nullable DateTime, so this filter is always sent.
            xml.AddFilter("last_created_at_utc", lastCreatedAtUtc);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Get chart data
        /// </summary>
        /// <param name="characteristicName">The characteristic Name</param>
        /// <param name="siteName">Site Name - Is optional</param>
        /// <param name="entityName">Entity Name - Is optional</param>
        /// <param name="item">Use % for wild cards as needed</param>
        /// <param name="itemCategoryName">Item category name - Is optional</param>
        /// <param name="workOrderId">Use % for wild cards as needed</param>
        /// <param name="operationId">Use % for wild cards as needed</param>
        /// <param name="processId">Process Identifier:  Process identifier in use when original data was recorded</param>
        /// <param name="segmentRequirementId">Segment Requirement Identifier:  Segment requirement identifier in use when original data was recorded</param>
        /// <param name="segmentResponseId">Segment Response Identifier:  Segment response identifier.  Can be used to record production response for the segment requirement identified in segment_requirement_id</param>
        /// <param name="spare1">Spare Column 1: Spare column</param>
        /// <param name="spare2">Spare Column 2: Spare column</param>
        /// <param name="spare3">Spare Column 3: Spare column</param>
        /// <param name="spare4">Spare Column 4: Spare column</param>
        /// <param name="startTime">Optional start time</param>
        /// <param name="endTime">Optional end time</param>
        /// <param name="numberOfPoints">Number of points per chart (a custom function may override behaviors)</param>
        /// <param name="chartType">Chart Configuration, modified after chart call, any value above 9999 is considered custom and often revises all behaviors</param>
        /// <param name="lastCreatedAtUtc">The date that is very old</param>
        /// <returns>Dataset &lt;result&gt;&lt;click sample_id=... received_at= created_at= sample_name= char_name=... ent_name= item_id= ...sample_status= completed_spec= numeric_value= charting_usl= charting_lsl= chart_primary= chart_secondary= chart_tertiary= alert_1= /&gt;&lt;/result&gt;</returns>
        public static DataSet GetChartDataByFilter(
            string characteristicName,
            string siteName,
            string entityName,
            string item,
            string itemCategoryName,
            string workOrderId,
            string operationId,
            string processId,
            string segmentRequirementId,
            string segmentResponseId,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? startTime,
            DateTime? endTime,
            int? numberOfPoints,
            int chartType,
            DateTime lastCreatedAtUtc)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLReadBuilder("sample", "GetChartDataByNameFilter");
            xml.AddFilter("char_name", characteristicName);
            xml.AddFilter("site_name", siteName);
            xml.AddFilter("ent_name", entityName);
            xml.AddFilter("item", item);
            xml.AddFilter("item_category_name", itemCategoryName);
            xml.AddFilter("wo_id", workOrderId);
            xml.AddFilter("oper_id", operationId);
            xml.AddFilter("process_id", processId);
            xml.AddFilter("segment_requirement_id", segmentRequirementId);
            xml.AddFilter("segment_response_id", segmentResponseId);
            xml.AddFilter("spare1", spare1);
            xml.AddFilter("spare2", spare2);
            xml.AddFilter("spare3", spare3);
            xml.AddFilter("spare4", spare4);
            xml.AddFilter("start_time", startTime);
            xml.AddFilter("end_time", endTime);
            xml.AddFilter("num_points", numberOfPoints);
            xml.AddFilter("chart_type", chartType);
            // This filter is always sent since the parameter is not nullable.
            xml.AddFilter("last_created_at_utc", lastCreatedAtUtc);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// gets the index values for each dimmension (x, y, z, and tab) for a chart
        /// </summary>
        /// <param name="characteristicId">Sample Identifier: Unique identifier of the characteristic</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <param name="chartType">chart type</param>
        /// <returns>The chart indexes</returns>
        public static DataSet GetChartPoint(int characteristicId, int sampleId, int chartType)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // Returns the x, y, z and tab index values for one sample's point on the given chart
            // type.
            var xml = new XMLReadBuilder("sample", "GetChartPoint");
            xml.AddFilter("char_id", characteristicId);
            xml.AddFilter("sample_id", sampleId);
            xml.AddFilter("chart_type", chartType);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// gets the index values for annotation filters (no Entity, Work Order, Item, or Item Category), and the user chart filters (Entity, Work Order, Item, or Item Category)
        /// </summary>
        /// <param name="characteristicId">Sample Identifier: Unique identifier of the characteristic</param>
        /// <returns>The chart filters</returns>
        public static DataSet GetChartFilters(int characteristicId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLReadBuilder("sample", "GetChartFilters");
            xml.AddFilter("char_id", characteristicId);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// gets the control rules for a control chart
        /// </summary>
        /// <param name="qmSpecificationId">Quality/Inspection plan identifier</param>
        /// <param name="characteristicId">Sample Identifier: Unique identifier of the characteristic</param>
        /// <returns>The control rule list</returns>
        public static DataSet GetControlRules(int qmSpecificationId, int characteristicId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLReadBuilder("sample", "GetControlRules");
            xml.AddFilter("qm_spec_id", qmSpecificationId);
            xml.AddFilter("char_id", characteristicId);

            var ds = mwa.GetDS(xml.Xml);

            return ds;
        }

        /// <summary>
        /// Insert or update samples, one or more at a time
        /// </summary>
        /// <param name="sampleId">The sample id (required)</param>
        /// <param name="segmentRequirementId">The segment requirement id (optional)</param>
        /// <param name="segmentResponseId">The segment response id (optional)</param>
        /// <param name="lotNo">The lot number (optional)</param>
        /// <param name="subLotNo">The sub-lot number (optional)</param>
        /// <param name="operatorName">The Operator name (optional)</param>
        /// <param name="priority">Sample priority; if empty, uses the priority associated with the sampling characteristic/spec at the time the sample was first created.</param>
        /// <param name="spare1">The spare1 (optional)</param>
        /// <param name="spare2">The spare2 (optional)</param>
        /// <param name="spare3">The spare3 (optional)</param>
        /// <param name="spare4">The spare4 (optional)</param>
        /// <param name="eventDateTimeLocal">The time the value was recorded at (this will be put to UTC time)</param>
        /// <param name="samples">The list of attributes, each consisting of attribute description, value and notes (if the attribute description doesn't already exist, it will be created)</param>
        /// <returns>Void</returns>
        public static void RecordSampleData(
            int sampleId,
            string segmentRequirementId,
            string segmentResponseId,
            string lotNo,
            string subLotNo,
            string operatorName,
            int? priority,
            string spare1,
            string spare2,
            string spare3,
            string spare4,
            DateTime? eventDateTimeLocal,
            SampleAttribute[] samples)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // Convert the sample attributes to XML
            var xml = new XMLExecBuilder(-1, "sample", "recordsampledata");
            xml.AddParam("sample_id", sampleId);
            xml.AddParam("segment_requirement_id", segmentRequirementId);
            xml.AddParam("segment_response_id", segmentResponseId);
            xml.AddParam("lot_no", lotNo);
            xml.AddParam("sublot_no", subLotNo);
            xml.AddParam("operator", operatorName);
            xml.AddParam("priority", priority);
            xml.AddParam("spare1", spare1);
            xml.AddParam("spare2", spare2);
            xml.AddParam("spare3", spare3);
            xml.AddParam("spare4", spare4);
            xml.AddParam("event_date_time", eventDateTimeLocal);
            if (samples != null)
            {
                // A separate throwaway builder only produces the sample_attributes fragment; its
                // session id and object/command names are never sent, because only the fragment's
                // OuterXml is passed on as a single parameter.
                var bld = new XMLExecBuilder(0, "dummy", "dummy");
                // The fragment root that every sample_attr element below is appended to; its
                // OuterXml becomes the samplesxml parameter.
                var samplesxml = bld.AddElement("request", "sample_attributes", "");
                foreach (var sample in samples)
                {
                    // Ignore if sample is null.
                    if (sample != null)
                    {
                        // Each AddAttribute call after this applies to the element just added, so
                        // the order element then attributes must be kept.
                        bld.AddElement("sample_attributes", "sample_attr", "");
                        // Every attribute row repeats the outer sample id, formatted with the
                        // current culture; the per-item object carries no id of its own.
                        bld.AddAttribute("sample_id", sampleId.ToString(CultureInfo.CurrentCulture));
                        bld.AddAttribute("attr_desc", sample.AttrDesc);
                        // Empty or null values and notes are left off the element rather than sent
                        // as empty attributes, so the middleware sees them as absent.
                        if (!String.IsNullOrEmpty(sample.Value))
                        {
                            bld.AddAttribute("value", sample.Value);
                        }

                        if (!String.IsNullOrEmpty(sample.Notes))
                        {
                            bld.AddAttribute("notes", sample.Notes);
                        }
                    }
                }

                // The builder's root element is already a child of the created element alongside
                // each sample_attr node, so more than one child means at least one non-null
                // attribute was added; with a null-only or empty array the samplesxml parameter is
                // left out of the request entirely.
                if (samplesxml.ChildNodes.Count > 1)
                {
                    xml.AddParam("samplesxml", samplesxml.OuterXml);
                }
            }

            mwa.SendXMLCmd(xml.Xml);
        }

        /// <summary>
        /// Finalizes sample data.
        /// </summary>
        /// <param name="sampleId">Sample identifier</param>
        /// <param name="finalSample">Indicates if the sample is final</param>
        /// <param name="operatorName">Operator who finalized the sample</param>
        /// <param name="eventDateTimeLocal">The time in local time the finalize sample occurred (will be converted to UTC)</param>
        public static void FinalizeSampleData(
            int sampleId,
            bool finalSample,
            string operatorName,
            DateTime? eventDateTimeLocal)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            // Like RecordSampleData, this sends session id -1 since no session is taken from the
            // caller.
            var xml = new XMLExecBuilder(-1, "sample", "finalizesampledata");
            xml.AddParam("sample_id", sampleId);
            xml.AddParam("final", finalSample);
            xml.AddParam("user_id", operatorName);
            xml.AddParam("event_date_time", eventDateTimeLocal);

            mwa.SendXMLCmd(xml.Xml);
        }

        /// <summary>
        /// Cancels a sample (set sample_status = 8)
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="sampleId">Sample Identifier: Unique identifier of the sample</param>
        /// <param name="lastEditAt">Concurrency Identifier: Tag that indicates the date of the last time samples were retrieved.</param>
        public static void Cancel(int sessionId, int sampleId, ref DateTime? lastEditAt)
        {
            // Every optional field is passed as null so UpdateSpecific changes only the status,
            // set to the Canceled value; lastEditAt is passed by ref so the caller receives the
            // new concurrency tag.
            UpdateSpecific(
                sessionId,
                sampleId,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                Canceled,
                null,
                null,
                null,
                null,
                null,
                null,
                ref lastEditAt);
        }

        /// <summary>
        /// Generates a new sample
        /// </summary>
        /// <param name="sessionId">Session Identifier</param>
        /// <param name="entityName">Entity the sample is being taken from (must be known to the system)</param>
        /// <param name="siteName">Site/facility that owns the entityName above (optional -- but helps avoid errors in case the entity is defined at more than one facility)</param>
        /// <param name="qmSpecName">Sampling plan name (must match inspection plan name in the system, i.e., the .NET spec name)</param>
        /// <param name="sampleName">Sample name (must be unique if you don't want the system to reject the sample)</param>
        /// <param name="planName">Plan associated with the sampling plan, if not the same (typical) -- in which case also enter the plan context data: work order, item ID, operation name, sequence no.</param>
        /// <param name="itemId">Item ID, must be entered if the inspection plan has item_id = "%"</param>
        /// <param name="woId">Work order ID, must be entered if the inspection plan has wo_id = "%"</param>
        /// <param name="operId">Operation ID, must be entered if the inspection plan has oper_id = "%"</param>
        /// <param name="seqNo">Sequence Number (only if the inspection plan contains more than one line)</param>
        /// <param name="qmSpecVersion">Indicates which version of the sampling plan you wish to sample against.  Default value of -1 (= ACTIVE version, the one being used to collect SPC data). May also be another version, e.g., zero for version zero, etc.</param>
        /// <param name="expInterval">Expiry interval in seconds.  By default -1, uses the expiry defined at the plan.</param>
        /// <param name="warningInterval">Warning interval in seconds.  By default -1, uses the warning defined at the plan.</param>
        /// <param name="requestedTimeLocal">Requested time (local), by default uses current time.</param>
        /// <param name="sampleId">Output Identifier: Unique identifier of the sample, generated by the system</param>
        public static void GenerateSample(
            int sessionId,
            string entityName,
            string siteName,
            string qmSpecName,
            string sampleName,
            string planName,
            string itemId,
            string woId,
            string operId,
            int? seqNo,
            string qmSpecVersion,
            int? expInterval,
            int? warningInterval,
            DateTime? requestedTimeLocal,
            out int sampleId)
        {
            var mwa = MiddlewareAccessFactory.CreateInstance();

            var xml = new XMLExecBuilder(sessionId, "sample", "generateasample");
            xml.AddParam("ent_name", entityName);
            xml.AddParam("site_name", siteName);
            xml.AddParam("qm_spec_name", qmSpecName);
            // The spec version is sent as a string under ver_id; the documented default is -1 for
            // the active version.
            xml.AddParam("ver_id", qmSpecVersion);
            xml.AddParam("sample_name", sampleName);
            xml.AddParam("item_id", itemId);
            xml.AddParam("wo_id", woId);
            xml.AddParam("oper_id", operId);
            xml.AddParam("seq_no", seqNo);
            // plan_name is added after the context fields here, unlike the parameter order;
            // parameters are named, so their order in the request does not carry meaning.
            xml.AddParam("plan_name", planName);
            xml.AddParam("requested_time_local", requestedTimeLocal);
            // Intervals are in seconds and sent under the expiry_time and warning_time names even
            // though they are durations, not timestamps.
            xml.AddParam("expiry_time", expInterval);
            xml.AddParam("warning_time", warningInterval);

            // Only the generated sample id comes back; no edit time is returned, so a later Update
            // needs the sample read back first to get lastEditAt.
            mwa.SendXMLCmd(xml.Xml, out sampleId);
        }

        // List of constants
        private static readonly int? Canceled = 8;
    }
}
