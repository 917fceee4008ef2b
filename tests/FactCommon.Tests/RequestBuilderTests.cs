/*
 * Checks the exact XML each request builder produces by comparing its Xml property with whole
 * expected strings or fragments. Exec, read, stored-procedure and batch builders get parameters or
 * filters in call order, and the output keeps that order. Object and command names are lowercased,
 * except the command of a named read. A session of -1 writes no session_id element.
 */
using Fact.Common;
using Xunit;

namespace FactCommon.Tests
{
    /// <summary>
    /// The XML requests the builders hand to the middleware.
    /// </summary>
    public class RequestBuilderTests
    {
        /// <summary>
        /// Every expected request starts with this declaration, with no line break before the root
        /// element.
        /// </summary>
        private const string Head = "<?xml version='1.0'?>";

        [Fact]
        public void ExecBuilder_WriteAndNamedCommands()
        {
            // A standard write such as Add nests the session and parameters inside an element
            // named after the lowercased object, then closes with validate set to 1.
            XMLExecBuilder write = new XMLExecBuilder(7, "Lot", "Add");
            write.AddParam("lot_id", "L1");
            write.AddParam("qty", 5);
            Assert.Equal(Head + "<request><object>lot</object><msgtype>exec</msgtype><cmd>add</cmd>"
                + "<lot><session_id>7</session_id><lot_id>L1</lot_id><qty>5</qty></lot><validate>1</validate></request>", write.Xml);

            // A command that is not a standard write puts the session and parameters straight
            // under request and adds no validate element.
            XMLExecBuilder named = new XMLExecBuilder(7, "Job", "StartJob");
            named.AddParam("wo_id", "W1");
            Assert.Equal(Head + "<request><object>job</object><msgtype>exec</msgtype><cmd>startjob</cmd>"
                + "<session_id>7</session_id><wo_id>W1</wo_id></request>", named.Xml);

            // Session -1 leaves out session_id, so with no parameters the object element stays
            // empty.
            XMLExecBuilder byEnum = new XMLExecBuilder(-1, "Lot", StdWriteCommands.UpdateSpecific);
            Assert.Contains("<cmd>updatespecific</cmd><lot></lot><validate>1</validate>", byEnum.Xml);
        }

        [Fact]
        public void ReadBuilder_GetAllGetByKeyAndNamedRead()
        {
            XMLReadBuilder all = new XMLReadBuilder("lot", 3);
            all.AddFilter("item_id", "I1");
            all.AddFilter("qty", 2.5);
            // The expected double is built with the current culture's ToString, so the test holds
            // whatever decimal separator the machine uses.
            Assert.Equal(Head + "<request><object>lot</object><msgtype>getall</msgtype><cmd>getall</cmd>"
                + "<filter><session_id>3</session_id><item_id>I1</item_id><qty>" + 2.5.ToString() + "</qty></filter></request>", all.Xml);

            // GetByKey takes no session and nests its filters in the object element rather than in
            // a filter element.
            XMLReadBuilder key = new XMLReadBuilder("lot", "GetByKey");
            key.AddFilter("lot_id", "L1");
            Assert.Equal(Head + "<request><object>lot</object><msgtype>getbykey</msgtype><cmd>getbykey</cmd>"
                + "<lot><lot_id>L1</lot_id></lot></request>", key.Xml);

            // Any other read name becomes msgtype getspec, keeps its case in cmd, and puts filters
            // directly under request.
            XMLReadBuilder named = new XMLReadBuilder("lot", "GetOpenLots");
            named.AddFilter("ent_id", 4);
            Assert.Equal(Head + "<request><object>lot</object><msgtype>getspec</msgtype><cmd>GetOpenLots</cmd>"
                + "<ent_id>4</ent_id></request>", named.Xml);
        }

        [Fact]
        public void DBTypes_NullReferenceLeavesParameterOut_NullValueSendsEmptyElement()
        {
            // Parameters a to d pass null references and are left out entirely; e to h pass each
            // type's Null value and produce empty elements, so only those and i appear.
            XMLExecBuilder b = new XMLExecBuilder(-1, "lot", "update");
            b.AddParam("a", (DBInt)null);
            b.AddParam("b", (DBString)null);
            b.AddParam("c", (DBDouble)null);
            b.AddParam("d", (DBDateTime)null);
            b.AddParam("e", DBInt.Null);
            b.AddParam("f", DBString.Null);
            b.AddParam("g", DBDouble.Null);
            b.AddParam("h", DBDateTime.Null);
            b.AddParam("i", (DBInt)12);
            Assert.Contains("<lot><e></e><f></f><g></g><h></h><i>12</i></lot>", b.Xml);
        }

        [Fact]
        public void SPBuilder_SqlAndStoredProcedure()
        {
            XMLSPBuilder sql = new XMLSPBuilder(SPMessageTypes.GetBySQL, 1);
            sql.AddSQL("SELECT * FROM lot");
            Assert.Equal(Head + "<request><object>custom</object><msgtype>getbysql</msgtype><cmd>getbysql</cmd>"
                + "<session_id>1</session_id><sql>SELECT * FROM lot</sql></request>", sql.Xml);

            XMLSPBuilder sp = new XMLSPBuilder(SPMessageTypes.Exec, -1);
            sp.AddSP("sp_U_Lot");
            // The data type and direction enums are written as numeric attributes, with size and
            // value as given.
            sp.AddSPParameter("@lot_id", SPParamDataTypes.String, SPParamDirections.Input, "40", "L1");
            Assert.Contains("<sp_block><sp>sp_U_Lot</sp><sp_parameters>"
                + "<parameter name=\"@lot_id\" datatype=\"200\" direction=\"1\" size=\"40\" value=\"L1\"></parameter></sp_parameters></sp_block>", sp.Xml);
        }

        [Fact]
        public void BatchBuilders_CollectRequestsUnderOneRoot()
        {
            // Session 2 is repeated inside each request, and each AddParam goes to the most
            // recently added request.
            XMLBatchExecBuilder exec = new XMLBatchExecBuilder(2);
            exec.AddRequest("lot", StdWriteCommands.Add);
            exec.AddParam("lot_id", "L1");
            exec.AddRequest("lot", "split");
            exec.AddParam("qty", 1);
            Assert.Equal(Head + "<transaction><object>custom</object><msgtype>execbatch</msgtype><cmd>ExecuteBatchXMLCmds</cmd>"
                + "<request><object>lot</object><msgtype>exec</msgtype><cmd>add</cmd><lot><session_id>2</session_id><lot_id>L1</lot_id></lot><validate>1</validate></request>"
                + "<request><object>lot</object><msgtype>exec</msgtype><cmd>split</cmd><session_id>2</session_id><qty>1</qty></request></transaction>", exec.Xml);
            // Reset drops the earlier requests but keeps the session, since the new split request
            // still carries session_id 2.
            exec.Reset();
            exec.AddRequest("lot", "split");
            Assert.Equal(Head + "<transaction><object>custom</object><msgtype>execbatch</msgtype><cmd>ExecuteBatchXMLCmds</cmd>"
                + "<request><object>lot</object><msgtype>exec</msgtype><cmd>split</cmd><session_id>2</session_id></request></transaction>", exec.Xml);

            XMLBatchReadBuilder read = new XMLBatchReadBuilder();
            read.AddGetAllRequest("lot");
            read.AddFilter("item_id", "I1");
            read.AddGetByKeyRequest("item");
            read.AddFilter("item_id", "I1");
            Assert.Equal(Head + "<requests>"
                + "<request><object>lot</object><msgtype>getall</msgtype><cmd>getall</cmd><filter><item_id>I1</item_id></filter></request>"
                + "<request><object>item</object><msgtype>getbykey</msgtype><cmd>getbykey</cmd><item><item_id>I1</item_id></item></request></requests>", read.Xml);
            // After Reset, a get-all with no filters still writes an empty filter element.
            read.Reset();
            read.AddGetAllRequest("lot");
            Assert.Equal(Head + "<requests><request><object>lot</object><msgtype>getall</msgtype><cmd>getall</cmd><filter></filter></request></requests>", read.Xml);
        }
    }
}
