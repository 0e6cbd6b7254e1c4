/*
 * Builds stored-procedure SqlCommands for job, template, employee and client screens from
 * PropertyMain or TemplateClass property bags, and hands each command to an AlraDex.Data.Generic
 * instance: Get for row sets, InsertUserDetails or InsertUserDetailsUsingOutPutParameter for
 * writes. Many methods choose the procedure from the numeric condition or rtncode field of the bag
 * they receive. The two import methods walk the first table of an uploaded DataSet row by row,
 * split each dictator name into parts and send the row through insertJobs. They sort the returned
 * status codes and recognised SQL errors into job, department and dictator tables. Those tables,
 * their columns, the C, D and F flags and the result DataSet are instance fields that each import
 * recreates, while the static rCount is shared by all instances. finalFile and CheckFolderOrCreate
 * are file-system helpers that pick a free file name and build a folder path.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using AlraDex.Data;

namespace AlraDex.Business
{
	public class CreateJobs
	{
		public CreateJobs()
		{
		}
	  
		/// <summary>
		/// Because it is static, every CreateJobs instance shares this one counter. Both imports
		/// set it to 0 before their loop and add one for each row whose insertJobs status is 1 or
		/// 2, so after an import it holds that import's accepted-row count, unless another import
		/// has run since.
		/// </summary>
		public static int rCount = 0; // used in jobcreation for count of inserted rows at a time
		/// <summary>
		/// Every database call in this class goes through this instance except the one in
		/// ShowFeedback, which creates its own Generic.
		/// </summary>
		private AlraDex.Data.Generic objDataComm =new AlraDex.Data.Generic();
		private SqlCommand cmdSqlCommand =new SqlCommand();
		private SqlDataAdapter dAObj =new SqlDataAdapter();

		//dept table should be declared as global.
		DataTable Dt = new DataTable();
		/// <summary>
		/// These three DataColumn objects are the Department, Jobnumber and Dictator columns of an
		/// import's tables, and each import makes new ones. A DataColumn can belong to only one
		/// DataTable at a time, which is why the C, D and F flags guard each Columns.Add.
		/// </summary>
		DataColumn col = new DataColumn();
		DataColumn col1 = new DataColumn();
		DataColumn col2 = new DataColumn();
		/// <summary>
		/// Result set returned by both import methods; each import starts a new one.
		/// </summary>
		DataSet SET = new DataSet(); //(12-21-04)
		//Dept table for duplicate dept entries which is not in dept table.
		DataTable Tab = new DataTable();
		//Dictator table for duplicate dictators entries which is not in dictator table.
		DataTable Tab1 = new DataTable();
		int tempFlag = 0;
		/// <summary>
		/// Scratch buffer for the middle name while an import splits a dictator. Each part is
		/// appended with a leading space, and the buffer is set back to "" right after being
		/// copied, so it starts empty for the next name.
		/// </summary>
		string midName = "";
		/// <summary>
		/// C, D and F are set to 1 once the matching column has been added. Each import sets them
		/// back to 0 with its new tables and columns.
		/// </summary>
		int C = 0;
		int D = 0;
		int F = 0;
		/// <summary>
		/// prmSql and prmsql are scratch references shared by the methods below. Each
		/// Parameters.Add result is held here only long enough to set its Value or Direction, so
		/// these fields keep whatever parameter was added last.
		/// </summary>
		SqlParameter prmSql;
		SqlParameter prmsql;
		/// <summary>
		/// Upper-cased dictator text of the row getDataForInsertJobs is working on; it is not
		/// trimmed before the empty check.
		/// </summary>
		private string id;
		/// <summary>
		/// Trimmed Company text of the current row in getDataForInsertJobs, copied into the job's
		/// company field.
		/// </summary>
		private string newlinremoved;
		/// <summary>
		/// Holds the last AssignJobsEmployees result stored by AssignJobs, so it keeps its value
		/// between calls on the same instance.
		/// </summary>
		private int rtVal;

		public DataSet BindMTTemplate(TemplateClass objtemp)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlParameter prm;
			SqlDataAdapter da = new SqlDataAdapter();

			try 
			{	
				cmd.CommandType = CommandType.StoredProcedure;
				if(objtemp.rtncode == 1)
				{
					cmd.CommandText = "sp_updateTemplate";
					prm =cmd.Parameters.Add("@cuid", SqlDbType.Int);
					prm.Value = objtemp.cuid;
				}
				if(objtemp.rtncode == 2)
				{
					cmd.CommandText = "sp_SelectTemplate_forUpdation";
					prm =cmd.Parameters.Add("@tid", SqlDbType.Int);
					prm.Value =objtemp.tid;					  
				  
				}

				objDataComm.InsertUserDetails(cmd);				
				dataset = objDataComm.Get(cmd);

			
				return dataset;				

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public DataSet ShowFeedback(PropertyMain objPropAssign)
		{
			Generic obj_dataAccess =new Generic();
			DataSet objDataSet=new DataSet();
			SqlCommand cmd=new SqlCommand();
			SqlDataAdapter dAObj =new SqlDataAdapter();
			PropertyMain propObj =new PropertyMain();
			try 
			{
				cmd.CommandType=CommandType.StoredProcedure;
				cmd.CommandText ="sp_Show_Feedback";
				
				prmSql =cmd.Parameters.Add("@usermode",SqlDbType.VarChar,100);
				prmSql.Value =objPropAssign.userid;

				prmSql =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
				prmSql.Value=objPropAssign.jobno;								
		
				objDataSet=obj_dataAccess.Get(cmd);                   
				return objDataSet;
			}
			catch(Exception ex)
			{
				throw ex;
			}			 
		}

		/// <summary>
		/// Returns the rows of sp_Upload_Power for the login id in lid.
		/// </summary>
		public DataSet uploadPower(PropertyMain objProp)
		{
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();
			try
			{					
				cmd.CommandType = CommandType.StoredProcedure;				
				cmd.CommandText="sp_Upload_Power";
				prmsql =cmd.Parameters.Add("@lid",SqlDbType.Int);
				prmsql.Value =objProp.lid ;			
				DataSet dsdata = objDataComm.Get(cmd);
				return dsdata; 

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public DataSet BindTemplate(PropertyMain objProp)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();		
			SqlDataAdapter dAObj=new SqlDataAdapter();
 
			try
			{
				
				if(objProp.condition == 1)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_TemplateNameFrom_Template";
					prmsql =cmd.Parameters.Add("@lid",SqlDbType.Int);
					prmsql.Value =objProp.lid ;
					prmsql =cmd.Parameters.Add("@umode",SqlDbType.VarChar,100);
					prmsql.Value=objProp.userid ;
				}
				if(objProp.condition == 2)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_pool_jobs_test";
					prmsql =cmd.Parameters.Add("@lid",SqlDbType.Int);
					prmsql.Value =objProp.lid;
					prmsql =cmd.Parameters.Add("@usermode",SqlDbType.VarChar,100);
					prmsql.Value =objProp.userid;
				}
				if(objProp.condition == 0)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_JobsFrom_Pool";  
					prmsql =cmd.Parameters.Add("@lid",SqlDbType.Int);
					prmsql.Value =objProp.lid;
					prmsql =cmd.Parameters.Add("@usermode",SqlDbType.VarChar,100);
					prmsql.Value =objProp.userid;                  
				}
				
				
				dataset = objDataComm.Get(cmd);

				return dataset;
			}  
			catch(Exception ex)
			{
				throw ex;
			}

		} 									
	
		/// <summary>
		/// Sends the job id, address, status and updating user as four Int parameters through
		/// InsertUserDetails and returns nothing.
		/// </summary>
		public void ResetJobStatus(PropertyMain objPropJobs)
		{
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType=CommandType.StoredProcedure;				
				cmd.CommandText="";

				prmSql =cmd.Parameters.Add("@jlid",SqlDbType.Int);
				prmSql.Value =objPropJobs.jlid;

				prmSql =cmd.Parameters.Add("@ipAddrs",SqlDbType.Int);
				prmSql.Value =objPropJobs.ipaddress ;

				prmSql =cmd.Parameters.Add("@jstatus",SqlDbType.Int);
				prmSql.Value =objPropJobs.delstatus;

				prmSql =cmd.Parameters.Add("@updateduid",SqlDbType.Int);
				prmSql.Value =objPropJobs.updatedUID;

				objDataComm.InsertUserDetails(cmd); 
			}
			catch (Exception ex)
			{
				throw ex;
			}			
		}


		/// <summary>
		/// rtncode 1 updates the template whose id is tid through sp_Update_Template_Fields; any
		/// other value inserts through sp_Insert_Template_Fields1. Both branches then receive the
		/// same field list, so a field added below reaches both procedures.
		/// </summary>
		public void insertTemplate(TemplateClass objPropInsert)
		{
			try
			{
				SqlCommand cmd =new SqlCommand();
				SqlDataAdapter dAObj =new SqlDataAdapter();

				cmd.CommandType = CommandType.StoredProcedure;
				if(objPropInsert.rtncode == 1)
				{
					cmd.CommandText="sp_Update_Template_Fields";
					prmsql =cmd.Parameters.Add("@tid",SqlDbType.Int);
					prmsql.Value =objPropInsert.tid;
				}
				else
				{
					cmd.CommandText="sp_Insert_Template_Fields1";
				}
				prmsql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
				prmsql.Value =objPropInsert.cuid;
				prmsql =cmd.Parameters.Add("@tname",SqlDbType.VarChar,200);
				prmsql.Value =objPropInsert.tempname ;
				prmsql =cmd.Parameters.Add("@tpath",SqlDbType.VarChar,200);
				prmsql.Value =objPropInsert.temppath;
				// @lid is filled from the uid field of the template object.
				prmsql =cmd.Parameters.Add("@lid",SqlDbType.Int);
				prmsql.Value =objPropInsert.uid;
				prmsql =cmd.Parameters.Add("@attendingphy",SqlDbType.Int);
				prmsql.Value =objPropInsert.attendphysician;
				prmsql =cmd.Parameters.Add("@patientacno",SqlDbType.Int);
				prmsql.Value =objPropInsert.patientacno;
				prmsql =cmd.Parameters.Add("@subset",SqlDbType.Int);
				prmsql.Value =objPropInsert.tempSubSet;
				prmsql =cmd.Parameters.Add("@dectphy",SqlDbType.Int);
				prmsql.Value =objPropInsert.dictatePhysician;
				prmsql =cmd.Parameters.Add("@dictatorini",SqlDbType.Int);
				prmsql.Value =objPropInsert.dictatorIni;
				prmsql =cmd.Parameters.Add("@doadmision",SqlDbType.Int);
				prmsql.Value =objPropInsert.doadmission;
				prmsql =cmd.Parameters.Add("@dob",SqlDbType.Int);
				prmsql.Value =objPropInsert.dob;
				prmsql =cmd.Parameters.Add("@dodictation",SqlDbType.Int);
				prmsql.Value =objPropInsert.dodictation;
				prmsql =cmd.Parameters.Add("@dodischarge",SqlDbType.Int);
				prmsql.Value =objPropInsert.dodischarge;
				prmsql =cmd.Parameters.Add("@doinjury",SqlDbType.Int);
				prmsql.Value =objPropInsert.doinjury;
				prmsql =cmd.Parameters.Add("@dooperation",SqlDbType.Int);
				prmsql.Value =objPropInsert.dooperation;
				prmsql =cmd.Parameters.Add("@dotransc",SqlDbType.Int);
				prmsql.Value =objPropInsert.dotranscription;
				prmsql =cmd.Parameters.Add("@dovisit",SqlDbType.Int);
				prmsql.Value =objPropInsert.dovisit;
				prmsql =cmd.Parameters.Add("@mrno",SqlDbType.Int);
				prmsql.Value =objPropInsert.mrnumber;
				prmsql =cmd.Parameters.Add("@mtini",SqlDbType.Int);
				prmsql.Value =objPropInsert.mtInitial;
				prmsql =cmd.Parameters.Add("@pmname",SqlDbType.Int);
				prmsql.Value =objPropInsert.pmname;
				prmsql =cmd.Parameters.Add("@pfname",SqlDbType.Int);
				prmsql.Value =objPropInsert.pfname;
				prmsql =cmd.Parameters.Add("@plname",SqlDbType.Int);
				prmsql.Value =objPropInsert.plname;
				prmsql =cmd.Parameters.Add("@qaini",SqlDbType.Int);
				prmsql.Value =objPropInsert.qaInitial;
				prmsql =cmd.Parameters.Add("@refphy",SqlDbType.Int);
				prmsql.Value =objPropInsert.referphysician;
				prmsql =cmd.Parameters.Add("@roomno",SqlDbType.Int);
				prmsql.Value =objPropInsert.roomno ;
				prmsql =cmd.Parameters.Add("@ssn",SqlDbType.Int);
				prmsql.Value =objPropInsert.ssn ;
				prmsql =cmd.Parameters.Add("@supini",SqlDbType.Int);
				prmsql.Value =objPropInsert.supInitial ;
				// Among the per-field settings, worktype is the one sent as VarChar; the others in
				// this list go as Int.
				prmsql =cmd.Parameters.Add("@worktype",SqlDbType.VarChar,200);
				prmsql.Value =objPropInsert.worktype;
				// The h-prefixed parameters repeat the field list above under their own names and
				// are read from the matching h-prefixed properties.
				prmsql =cmd.Parameters.Add("@hpfname",SqlDbType.Int);
				prmsql.Value =objPropInsert.hpfname;
				prmsql =cmd.Parameters.Add("@hplname",SqlDbType.Int);
				prmsql.Value =objPropInsert.hplname;
				prmsql =cmd.Parameters.Add("@hpmname",SqlDbType.Int);
				prmsql.Value =objPropInsert.hpmname;
				prmsql =cmd.Parameters.Add("@hmrno",SqlDbType.Int);
				prmsql.Value =objPropInsert.hmrno ;
				prmsql =cmd.Parameters.Add("@hssn",SqlDbType.Int);
				prmsql.Value =objPropInsert.hssn;
				prmsql =cmd.Parameters.Add("@hroomno",SqlDbType.Int);
				prmsql.Value =objPropInsert.hroomno ;
				prmsql =cmd.Parameters.Add("@hpatientacno",SqlDbType.Int);
				prmsql.Value =objPropInsert.hpatientacno ;
				prmsql =cmd.Parameters.Add("@hdoadmision",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdoadmision;
				prmsql =cmd.Parameters.Add("@hdob",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdob;
				prmsql =cmd.Parameters.Add("@hdodictation",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdodictation;
				prmsql =cmd.Parameters.Add("@hdodischarge",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdodischarge;
				prmsql =cmd.Parameters.Add("@hdoinjury",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdoinjury;
				prmsql =cmd.Parameters.Add("@hdooperation",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdooperation;
				prmsql =cmd.Parameters.Add("@hdotransc",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdotranscription;
				prmsql =cmd.Parameters.Add("@hdovisit",SqlDbType.Int);
				prmsql.Value =objPropInsert.hdovisit;

				objDataComm.InsertUserDetails(cmd);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		
		/// <summary>
		/// Returns path unchanged if no file exists there; otherwise it keeps adding a counter
		/// until File.Exists is false. Only files are checked, so a folder with the same name does
		/// not force a new name.
		/// </summary>
		public string finalFile(string path)
		{
			int cnt = 0;			
			try
			{
				// Each pass works on the name already suffixed, so suffixes build up. If a.txt and
				// a_1.txt both exist, the second pass turns a_1.txt into a_1_2.txt, which is
				// returned if no file has that name.
				while(File.Exists(path)== true)
				{				
					cnt = cnt + 1;
					// The number goes before the file's own extension; dots in folder names
					// are left alone, and a name with no extension gets it at the end.
					path = Path.ChangeExtension(path, null) + "_" + cnt + Path.GetExtension(path);
				}
				return path;
	
			}
			catch(Exception)
			{
				throw;
			}
		}	

		/// <summary>
		/// Creates Destination\Foldername\FolderDepartment\ and returns that path with a trailing
		/// separator. Directory.CreateDirectory also creates any missing parent folders and does
		/// nothing if the folder already exists, so both branches give the same result.
		/// </summary>
		public string CheckFolderOrCreate(string Destination,string Foldername,string FolderDepartment)
		{
			string DestinationFinal = Foldername;			
			try
			{
				// The branch depends only on whether Destination\Foldername\ exists yet.
				if(!Directory.Exists(Destination+Path.DirectorySeparatorChar+Foldername+Path.DirectorySeparatorChar))
				{
					Directory.CreateDirectory(Destination+Path.DirectorySeparatorChar+Foldername+Path.DirectorySeparatorChar);
					DestinationFinal = Destination + Path.DirectorySeparatorChar+Foldername + Path.DirectorySeparatorChar;
					// Destination now ends with a separator, so the path built next has two
					// separators before FolderDepartment. For D, F and X this branch returns
					// D\F\\X\, while the else branch returns D\F\X\.
					Destination = DestinationFinal;

					Directory.CreateDirectory(Destination+Path.DirectorySeparatorChar+FolderDepartment+Path.DirectorySeparatorChar);
					DestinationFinal = Destination + Path.DirectorySeparatorChar+FolderDepartment + Path.DirectorySeparatorChar;					

					return DestinationFinal;					
				}
				else
				{
					Directory.CreateDirectory(Destination + Path.DirectorySeparatorChar +Foldername + Path.DirectorySeparatorChar + FolderDepartment + Path.DirectorySeparatorChar);
					DestinationFinal = Destination+Path.DirectorySeparatorChar+Foldername+Path.DirectorySeparatorChar+FolderDepartment+Path.DirectorySeparatorChar;					

					return DestinationFinal;					
				}
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Sends one job row to sp_joblist_excel and returns the int from
		/// InsertUserDetailsUsingOutPutParameter. The import methods read it as a status: 1 or 2
		/// counts as inserted, and 3, 4 and 5 put the row on the dictator, job-number and
		/// department lists. The three name fields are trimmed here, so they must not be null; both
		/// imports set all three on every path.
		/// </summary>
		public int insertJobs(PropertyMain objPropJobs)
		{	
			SqlCommand cmd = new SqlCommand();
			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				if(objPropJobs.rtncode == 1)
				{
					cmd.CommandText="sp_joblist_excel";
				}
				else
				{
					cmd.CommandText="sp_joblist_excel";
				}
				// @Test is declared as the command's only output parameter, and it is added before
				// all the input parameters.
				prmSql =cmd.Parameters.Add("@Test",SqlDbType.Int) ;
				prmSql.Direction =ParameterDirection.Output;
				prmSql =cmd.Parameters.Add("@cid",SqlDbType.Int) ;
				prmSql.Value =objPropJobs.cid ;
				prmSql =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.jobno;
				prmSql =cmd.Parameters.Add("@company",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.company ;
				prmSql =cmd.Parameters.Add("@department",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.department ;
				prmSql =cmd.Parameters.Add("@length",SqlDbType.Float);
				prmSql.Value =objPropJobs.length ;
				prmSql =cmd.Parameters.Add("@fname",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.firstName.Trim();
				prmSql =cmd.Parameters.Add("@lname",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.lastName.Trim();
				prmSql =cmd.Parameters.Add("@mname",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.middlename.Trim();
				// createtime goes as DateTime; the imports set it from the sheet's date or from
				// DateTime.Today.
				prmSql =cmd.Parameters.Add("@createtime",SqlDbType.DateTime);
				prmSql.Value =objPropJobs.createtime;
								
				prmSql =cmd.Parameters.Add("@record1",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.record1 ;
				prmSql =cmd.Parameters.Add("@record2",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.record2 ;
				prmSql =cmd.Parameters.Add("@record3",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.record3 ;				

				prmSql =cmd.Parameters.Add("@delstatus",SqlDbType.Int);
				prmSql.Value =objPropJobs.delstatus ;
				
				prmSql =cmd.Parameters.Add("@updatedId",SqlDbType.Int);
				prmSql.Value =objPropJobs.updatedUID;		
				
				// The int from the data layer is passed to the caller unchanged.
				int count = objDataComm.InsertUserDetailsUsingOutPutParameter(cmd);
				return count;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


		public void KillJobs(PropertyMain objPropInsert)
		{
			SqlCommand cmd =new SqlCommand();
			try
			{
				SqlParameter prm;
				SqlDataAdapter dAObj =new SqlDataAdapter();

				cmd.CommandType =CommandType.StoredProcedure;
				cmd.CommandText ="sp_Reset_jobStatus";
									
				prm =cmd.Parameters.Add("@jlid",SqlDbType.Int);
				prm.Value =objPropInsert.jlid;
				prm =cmd.Parameters.Add("@lid",SqlDbType.Int);
				prm.Value =objPropInsert.updatedUID;
				
				objDataComm.InsertUserDetails(cmd);					
			}
			catch(Exception ex)
			{
				throw ex;
			}

		}

		/// <summary>
		/// Assigns each job id in the array to employee eId, making one AssignJobsEmployees call
		/// per id with a single reused PropertyMain. Only the last call's result is returned, and
		/// an empty array returns whatever rtVal already held (0 on a new instance). A non-numeric
		/// id makes Convert.ToInt32 throw, and jobs earlier in the array stay assigned.
		/// </summary>
		public int AssignJobs(string[] id,int eId,int uid)  // eid, employee id
		{
			try
			{
				PropertyMain objPropJobs = new PropertyMain();
				for(int i=0; i<id.Length; i++)
				{
					objPropJobs.updatedUID =uid;  // uid logged id
					objPropJobs.eid =eId;
					objPropJobs.jlid =Convert.ToInt32(id[i]);
					rtVal =AssignJobsEmployees(objPropJobs);
				}
				return rtVal;
			}
			catch(Exception ex)
			{
				throw ex;
			}			
		}

		public void Unassignjobs(PropertyMain objPropJobs)
		{
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_changestatus";
				prmSql =cmd.Parameters.Add("@jlid",SqlDbType.Int);
				prmSql.Value =objPropJobs.jlid ;
				prmSql =cmd.Parameters.Add("@uid",SqlDbType.Int);
				prmSql.Value =objPropJobs.updatedUID;
				objDataComm.InsertUserDetails(cmd);
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		// eid-employee id
		public int AssignJobsEmployees(PropertyMain objPropJobs) // eid,jlid,uid 
		{
			try
			{
				// This local rtVal hides the field of the same name, so this method leaves the
				// field unchanged; AssignJobs is what copies the result there.
				int rtVal;
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_AssignJobs_Employee";
				prmSql =cmd.Parameters.Add("@jlid",SqlDbType.Int);
				prmSql.Value =objPropJobs.jlid;
				
				prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
				prmSql.Value =objPropJobs.eid;
				
				prmSql =cmd.Parameters.Add("@uid",SqlDbType.Int);
				prmSql.Value =objPropJobs.updatedUID;

				rtVal =objDataComm.InsertUserDetails(cmd);
				return rtVal;
			}
			catch(Exception ex)
			{
				throw ex;
			}			
		}		
		/// <summary>
		/// Imports one job per row of the first table of SET1 for company cid, records lid as the
		/// updating user, and returns SET with the tables Job, Dept and Dicta in that order. Rows
		/// are read by the column names Company, Dictator, Department, TAT and Length, and by the
		/// positions 0, 3 and 6. A value that fails to parse stops the whole import, while
		/// recognised insert errors only list the row and move on. Rows inserted before a stop stay
		/// in the database.
		/// </summary>
		public DataSet HTMLDataInsert(DataSet SET1,int cid,int lid)
		{
			PropertyMain objPropJobs;
			DataSet objDataSet;
			int i;
			int count =0;

			string dicta;
			string str1;
			char[] delimiter;
			string[] strarr;
			ArrayList os;      
			int nMiddleNameLength;
			int xj;
			try
			{
				objPropJobs = new PropertyMain();
				objDataSet = new DataSet();				
				Tab = new DataTable();
				Tab1 = new DataTable();                
				// Fresh tables, flags and columns on each call, so a second call through the same
				// instance builds its own result.
				Dt = new DataTable();
				// objDataSet now refers to the caller's DataSet, and the one created above is
				// dropped; this method only reads SET1's rows.
				objDataSet = SET1;
				SET = new DataSet();
				C = D = F = 0;
				col = new DataColumn(); col1 = new DataColumn(); col2 = new DataColumn();

				// Only Tables[0] is read, and zero rows gives back SET with three empty tables.
				count = objDataSet.Tables[0].Rows.Count; 
				rCount =0;
				i =0;

				for ( ;i<count; i++ )
				{
					// objPropJobs is a single object reused for every row, so each field the
					// procedure needs is assigned again on each pass instead of being carried
					// over.
					objPropJobs.rtncode = 2; //not used
					objPropJobs.cid = cid;
					objPropJobs.diid = 1;
					objPropJobs.delstatus = 3;
					objPropJobs.jobno = objDataSet.Tables[0].Rows[i][0].ToString();
					
					str1 = objDataSet.Tables[0].Rows[i]["Company"].ToString().Trim();						
					objPropJobs.company = str1;						
					dicta = objDataSet.Tables[0].Rows[i]["Dictator"].ToString().Trim().ToUpper(); //(12-18-2004)
					
					// Everything from the first comma onward is dropped when that comma is at
					// index 2 or later, so "AB CD, EF" becomes "AB CD". A comma at index 0 or 1 is
					// kept.
					int indexValue =dicta.IndexOf(',');
					if ( indexValue > 1 )
					{
						string str = dicta.Substring(indexValue);
						dicta = dicta.Replace(str,"");
					}
					if(dicta == "")
					{
						objPropJobs.firstName ="";								
						objPropJobs.lastName ="";
						objPropJobs.middlename="";							
					}
					else
					{
						try
						{
							// The name is split on single spaces; the first part becomes firstName
							// and the last part lastName. "A B C D" gives firstName A, middlename
							// " B C" with a leading space, and lastName D, while "A" alone fills
							// only firstName. Two spaces in a row produce an empty part that still
							// counts as a word.
							delimiter = new char[] {' '};
							strarr = dicta.Split(delimiter); 
							os = new ArrayList(strarr);
							if(os.Count == 1)
							{
								objPropJobs.firstName =strarr[0].Trim();								
								objPropJobs.lastName = "";
								objPropJobs.middlename="";									
							}
							if(os.Count == 2)
							{
								objPropJobs.firstName =strarr[0].Trim();								
								objPropJobs.lastName =strarr[1].Trim();
								objPropJobs.middlename="";	
							}
							else if(os.Count >2)
							{
								nMiddleNameLength = strarr.Length;
								// The loop runs to strarr.Length, but only the xj == 0 branch
								// indexes strarr by xj, so the final pass matches no branch. The
								// inner loop rebuilds the whole middle name at each middle
								// position and ends with the same value each time.
								for(xj=0; xj<=strarr.Length; xj++)
								{
									if(xj == 0)
									{
										objPropJobs.firstName =strarr[xj].Trim();
									}
									if( xj > 0 && xj < nMiddleNameLength-1)
									{
										for(int j= 1; j < nMiddleNameLength-1; j++)
										{
											midName = midName + " " + strarr[j].Trim();
										}
										objPropJobs.middlename =midName;	
										midName ="";
									}
									if(xj == nMiddleNameLength-1)
									{
										objPropJobs.lastName =strarr[nMiddleNameLength-1].Trim();			
									}
								}								
							}
							os.Clear();
						}
						catch(Exception ex)
						{
							throw ex;
						}
					}	
			
					// Department is taken as it is, without the trimming applied to Company and
					// Dictator.
					objPropJobs.department = objDataSet.Tables[0].Rows[i]["Department"].ToString();					
					objPropJobs.record1 = "";
					objPropJobs.record2 = "";
					objPropJobs.record3 = "";
					// TAT must parse as a date; if it does not, Convert.ToDateTime throws outside
					// the per-row catch and the import stops.
					objPropJobs.turnatime= Convert.ToDateTime(objDataSet.Tables[0].Rows[i]["TAT"].ToString());
					// Position 6 feeds createtime, and an empty cell means today at midnight.
					if(objDataSet.Tables[0].Rows[i][6].ToString().Trim() =="")
					{
						objPropJobs.createtime = System.DateTime.Today;
					}
					else
					{
						string strTime = objDataSet.Tables[0].Rows[i][6].ToString();
						// The last four characters are cut off before parsing. Text shorter than
						// four characters makes Substring throw, which stops the import.
						string strDate = strTime.Substring(0,strTime.Length-4);
						objPropJobs.createtime = Convert.ToDateTime(strDate);
					}

					objPropJobs.updatedUID = lid;
					objPropJobs.downloadtime =DateTime.Now;									
					objPropJobs.finalfilename ="qq";
					// float.Parse uses the current culture and throws on an empty or non-numeric
					// Length, which stops the import; getDataForInsertJobs falls back to 1
					// instead.
					objPropJobs.length = float.Parse(objDataSet.Tables[0].Rows[i]["Length"].ToString());
					try
					{  
						// Status 1 or 2 counts the row, while 3, 4 and 5 list the dictator, the
						// job number or the company. Any other status neither counts nor lists the
						// row.
						int r = insertJobs(objPropJobs);
						if(r == 1 || r == 2)
						{
							rCount++;
						}
						if(r == 5)
						{
							DataRow r5 = Tab.NewRow(); // for  duplicate department
							// The column is added only on first use, so Tab has no columns until
							// some row is listed. The end of the method relies on that to tell
							// whether any department was listed.
							if( F == 0 )
							{
								col.ColumnName = "Department";
								Tab.Columns.Add( col);
								F++;
							}
							// The Department column is filled from the row's Company value. A row
							// with an empty Company is built but not added.
							r5["Department"] = objDataSet.Tables[0].Rows[i]["Company"].ToString();
							if(objDataSet.Tables[0].Rows[i]["Company"].ToString() != "")
							{
								Tab.Rows.Add(r5);
							}
						}	
						if(r == 4)
						{                                
							DataRow r1 = Dt.NewRow();
							
							if( C == 0 )
							{
								col1.ColumnName = "Jobnumber";
								Dt.Columns.Add( col1);
								C++;
							}	      
				
							// Indexing by JobNumber finds the Jobnumber column because DataTable
							// column lookup by name falls back to a case-insensitive match.
							r1["JobNumber"] = objDataSet.Tables[0].Rows[i][0].ToString();
							Dt.Rows.Add(r1);																
						}
						if(r ==3)
						{                                
							DataRow r3 = Tab1.NewRow(); // for dupliccate dictators
							
							if( D == 0 )
							{
								col2.ColumnName = "Dictator";
								Tab1.Columns.Add( col2);
								D++;
							}
							r3["Dictator"] = objDataSet.Tables[0].Rows[i]["Dictator"].ToString();
							Tab1.Rows.Add(r3);                                
						}
					}
					catch(Exception ex)
					{
						// These checks compare the exact SQL Server error text. Any other
						// exception stops the import and reaches the caller.
						if(ex.Message == "Violation of UNIQUE KEY constraint 'UQ_joblist_jobno'. Cannot insert duplicate key in object 'JobList'.\r\nThe statement has been terminated.")
						{
							// A duplicate job number reported by SQL Server goes on the same Job
							// list as status 4.
							DataRow r2 = Dt.NewRow();

							if (C == 0)
							{
								col1.ColumnName = "Jobnumber";
								Dt.Columns.Add( col1);
								C++;
							}	      
				
							r2["JobNumber"] = objDataSet.Tables[0].Rows[i][0].ToString();
							Dt.Rows.Add(r2);
						}
						else if(ex.Message =="Cannot insert the value NULL into column 'CUID', table 'alradex.dbo.JobList'; column does not allow nulls. INSERT fails.\r\nThe statement has been terminated.")
						{
							DataRow r4 = Tab.NewRow(); // for  duplicate department
							if (F == 0)
							{
								col.ColumnName = "Department";
								Tab.Columns.Add(col);
								F++;
							}
							// This branch takes column position 3, not the Company column that
							// status 5 uses.
							r4["Department"] = objDataSet.Tables[0].Rows[i][3].ToString();
							Tab.Rows.Add(r4);
						}
						else if(ex.Message == "Procedure 'sp_joblist_excel' expects parameter '@fname', which was not supplied.")
						{
							// Listed on the Dicta table the same way as status 3.
							DataRow r6 = Tab1.NewRow(); // for dupliccate dictators
							if( D == 0 )
							{
								col2.ColumnName = "Dictator";
								Tab1.Columns.Add( col2);
								D++;
							}
							r6["Dictator"] = objDataSet.Tables[0].Rows[i]["Dictator"].ToString();
							Tab1.Rows.Add(r6);
						}
						else
						{
							throw ex;
						}
					}
				}

				// Dt is added even when it is empty and has no columns, so the Job table is always
				// the first table of SET.
				Dt.TableName ="Job";
				SET.Tables.Add(Dt);

				// The Department column exists only if some row was listed; in that case the list
				// is replaced by its sorted distinct values under the name Dept. Otherwise the
				// empty table is just renamed.
				if(Tab.Columns["Department"] !=null)
				{
					Tab = SelectDistinct("Dept",Tab, "Department");
					SET.Tables.Add(Tab);
				}
				else
				{
					Tab.TableName ="Dept";
					SET.Tables.Add(Tab);
				}
				// Dictators are handled the same way: sorted, deduplicated and named Dicta, or, if
				// none was listed, the empty table is renamed.
				if(Tab1.Columns["Dictator"] != null )
				{
					Tab1 = SelectDistinct("Dicta",Tab1, "Dictator");
					SET.Tables.Add(Tab1);
				}
				else
				{
					Tab1.TableName ="Dicta";
					SET.Tables.Add(Tab1);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return SET;
		}

		/// <summary>
		/// Returns a new table named TableName with one column, FieldName, of the source column's
		/// type, holding each distinct value once in ascending order. Select with an empty filter
		/// and FieldName as the sort returns all rows sorted, so equal values sit next to each
		/// other and comparing each one with the previous is enough: B, A, B sorts to A, B, B and
		/// yields A, B. SourceTable must have that column, or Columns[FieldName] is null and
		/// reading DataType throws.
		/// </summary>
		public DataTable SelectDistinct(string TableName, DataTable SourceTable, string FieldName)
		{  //(12-20-2004)
			DataTable dt = new DataTable(TableName);
			dt.Columns.Add(FieldName, SourceTable.Columns[FieldName].DataType);
			
			object LastValue = null;

			DataRow foundRow;
			DataRow[] foundRows = SourceTable.Select("", FieldName);

			for (int j = 0 ; j < foundRows.Length ; j++)
			{
				foundRow = foundRows[j];
				// LastValue is null only before the first row, so the first row is always kept.
				// DBNull values compare equal through ColumnEqual, so a DBNull is kept only once.
				if (LastValue == null || !(ColumnEqual(LastValue, foundRow[FieldName])))
				{
					LastValue = foundRow[FieldName];
					dt.Rows.Add(new Object[] {LastValue});
				}
			}

			return dt;
		}

		/// <summary>
		/// Object.Equals is used rather than ==, so two boxed values of the same type compare by
		/// value, while values of different types, such as int 1 and long 1, are not equal.
		/// </summary>
		private bool ColumnEqual(Object A, Object B)
		{
			// Compares two values to see if they are equal. Also compares DBNULL.Value.

			if (A == DBNull.Value && B == DBNull.Value) //  both are DBNull.Value
				return true; 
			if (A == DBNull.Value || B == DBNull.Value ) //  only one is DBNull.Value
				return false; 
			return (A.Equals(B));  // value type standard comparison
		}
	
		/// <summary>
		/// Returns the rows of sp_dropdownbind1; BindListBoxTest runs the same procedure for
		/// condition 0.
		/// </summary>
		public DataSet BindDropdown()
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();

			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_dropdownbind1";			

				dataset = objDataComm.Get(cmd);			
                return dataset;
			}
			catch(Exception ex)
			{
				throw  ex;
			}
			finally
			{
			}

		}		

		/// <summary>
		/// Runs sp_Jobflow_ddlBind with no parameters.
		/// </summary>
		public DataSet BindUserType() // Binding User Type drop down
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();

			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_Jobflow_ddlBind";			

				dataset = objDataComm.Get(cmd);			

				return dataset;
			}
			catch(Exception ex)
			{
				throw  ex;
			}			
		}
		/// <summary>
		/// Returns the rows of sp_loginbasedon_users for the employee id in eid.
		/// </summary>
		public DataSet LoginBindBasedOnUser(PropertyMain objPropBind)
		{			
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();

			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_loginbasedon_users";			
				prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
				prmSql.Value =objPropBind.eid;
				dataset = objDataComm.Get(cmd);			

				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;              
			}
		}

		/// <summary>
		/// Runs sp_JobstatusBind with no parameters and returns its rows.
		/// </summary>
		public DataSet ResetJobBind() // Binding Status drop down
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();

			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_JobstatusBind";			

				dataset = objDataComm.Get(cmd);			
				return dataset;
			}
			catch(Exception ex)
			{
				throw  ex;
			}
			finally
			{
			}

		}

		/// <summary>
		/// Returns the rows of sp_performance without any filter.
		/// </summary>
		public DataSet performance()
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			try 
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_performance";
				dataset =objDataComm.Get(cmd);
				return dataset;
			
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	
		public DataSet BindListBoxTest(PropertyMain objPropAssign)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj =new SqlDataAdapter();
			try
			{
				cmd.CommandType =CommandType.StoredProcedure;
				if (objPropAssign.condition == 0)
				{
					cmd.CommandText = "sp_dropdownbind1";
				}
				if(objPropAssign.condition == 1)
				{
					cmd.CommandText = "sp_dropdownbind_Listbox";
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
				}
				if(objPropAssign.condition == 2)
				{
					cmd.CommandText = "sp_BindListbox_Usermode";
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
					prmSql =cmd.Parameters.Add("@umode",SqlDbType.Int);
					prmSql.Value =objPropAssign.userMode;
				}
				
				dataset = objDataComm.Get(cmd);			
				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// condition 0 filters by userType and cuid. condition 1 with rtncode 5 lists all logins
		/// for cuid, and any other rtncode lists employees by cuid and userType. condition 2 lists
		/// the clients of employee eid.
		/// </summary>
		public DataSet BindListBox(PropertyMain objPropAssign)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj =new SqlDataAdapter();
			try
			{
				cmd.CommandType =CommandType.StoredProcedure;
				if (objPropAssign.condition == 0)
				{
					cmd.CommandText = "sp_listbox_usertype";
					prmSql =cmd.Parameters.Add("@utype",SqlDbType.Int);
					prmSql.Value =objPropAssign.userType;
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
				}
				if(objPropAssign.condition == 1)
				{
					if(objPropAssign.rtncode == 5)
					{
						cmd.CommandText = "sp_job_login_all";
						prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
						prmSql.Value =objPropAssign.cuid;
					}
					else
					{
                        cmd.CommandText = "sp_list_Employees_test";
                        prmSql = cmd.Parameters.Add("@cuid", SqlDbType.Int);
                        prmSql.Value = objPropAssign.cuid;
                        prmSql = cmd.Parameters.Add("@utype", SqlDbType.Int);
                        prmSql.Value = objPropAssign.userType;
					}
		
				}
				if(objPropAssign.condition == 2)
				{
                    cmd.CommandText = "sp_list_clients_test";
					prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
					prmSql.Value =objPropAssign.eid;
				}
				
				dataset = objDataComm.Get(cmd);			
				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}	
			
		/// <summary>
		/// When the employee-client pair already exists, the insert fails on one of two unique
		/// keys. In that case the same values are sent through sp_update_EmployeeClients instead.
		/// Any other failure is rethrown.
		/// </summary>
		public void assignJobsAndEmployees(PropertyMain objPropAssign)
		{
			try
			{
				SqlCommand cmd =new SqlCommand();
				cmd.CommandType =CommandType.StoredProcedure;
				cmd.CommandText ="sp_assign_jobs";

				prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
				prmSql.Value =objPropAssign.eid;
				prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
				prmSql.Value =objPropAssign.cuid;
				prmSql =cmd.Parameters.Add("@updatedid",SqlDbType.Int);
				prmSql.Value =objPropAssign.updatedUID;
				
				objDataComm.InsertUserDetails(cmd);				
				
			}
			catch(Exception ex)
			{
				// Both unique keys lead to the same update call. If that call fails, its exception
				// leaves this catch and reaches the caller.
				if(ex.Message =="Violation of UNIQUE KEY constraint 'UN_empclient_A_1'. Cannot insert duplicate key in object 'EmpClient'.\r\nThe statement has been terminated.")
				{
					SqlCommand cmd = new SqlCommand();
					cmd.CommandType =CommandType.StoredProcedure;
					cmd.CommandText ="sp_update_EmployeeClients";

					prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
					prmSql.Value =objPropAssign.eid;
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
					prmSql =cmd.Parameters.Add("@updatedid",SqlDbType.Int);
					prmSql.Value =objPropAssign.updatedUID;
				
					objDataComm.InsertUserDetails(cmd);
				}
				else if(ex.Message =="Violation of UNIQUE KEY constraint 'UN_empclient_eid_cuid'. Cannot insert duplicate key in object 'EmpClient'.\r\nThe statement has been terminated.")
				{
					SqlCommand cmd = new SqlCommand();
					cmd.CommandType =CommandType.StoredProcedure;
					cmd.CommandText ="sp_update_EmployeeClients";

					prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
					prmSql.Value =objPropAssign.eid;
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
					prmSql =cmd.Parameters.Add("@updatedid",SqlDbType.Int);
					prmSql.Value =objPropAssign.updatedUID;
				
					objDataComm.InsertUserDetails(cmd);
				}
				else
				{
					throw ex;
				}
			}
		}

		public void updateassignJobs(PropertyMain objPropAssign)
		{
			
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType =CommandType.StoredProcedure;
				cmd.CommandText ="sp_delete_assigneddepartments";

				prmSql =cmd.Parameters.Add("@eid",SqlDbType.Int);
				prmSql.Value =objPropAssign.eid;
				prmSql =cmd.Parameters.Add("@cid",SqlDbType.Int);
				prmSql.Value =objPropAssign.cuid;

				objDataComm.InsertUserDetails(cmd);
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Checks condition in the order written and returns the rows of the first procedure that
		/// matches. Codes 10 and 2 both run sp_processingJob. When nothing matches, including
		/// condition 7 with an rtncode other than 1 or 2, the empty DataSet created at the start is
		/// returned.
		/// </summary>
		public DataSet BindGridViewX(PropertyMain objPropAssign)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();
			PropertyMain PropObj = new PropertyMain();
			try
			{
				if(objPropAssign.condition == 500)
				{
					cmd.CommandType =CommandType.StoredProcedure;
					cmd.CommandText="sp_EmployeesBasedOnModeOfSelection";
					prmSql =cmd.Parameters.Add("@mode",SqlDbType.VarChar,100);
					prmSql.Value =objPropAssign.userid;
					
					dataset =objDataComm.Get(cmd);				
					return dataset;
				}
				if(objPropAssign.condition == 121)				
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_listJobsForDelete_Department";
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
					
					dataset =objDataComm.Get(cmd);				
					return dataset;
				}

				if(objPropAssign.condition == 555)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_ModeConfirmationForJob";
					prmSql =cmd.Parameters.Add("@lid",SqlDbType.Int);
					prmSql.Value =objPropAssign.lid;
					prmSql =cmd.Parameters.Add("@umode",SqlDbType.VarChar,100);
					prmSql.Value =objPropAssign.userid;
					
					dataset =objDataComm.Get(cmd);				
					return dataset;
				}

				if(objPropAssign.condition == 1)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_SelectEmployees_Assign";
					dataset =objDataComm.Get(cmd);
					
					return dataset;
				}

				// condition 6 with rtncode 1 searches a department's jobs by jobno; any other
				// rtncode lists that department's waiting jobs.
				if(objPropAssign.condition == 6)
				{
					
					if(objPropAssign.rtncode == 1)
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "sp_dropdown_DeleteJob";
						prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
						prmSql.Value =objPropAssign.cuid;
						prmSql =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
						prmSql.Value = objPropAssign.jobno;
									
						dataset = objDataComm.Get(cmd);	
									
						return dataset;
					}

					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_ListWaitingJobs_Department";
					prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
					prmSql.Value =objPropAssign.cuid;
				
					dataset = objDataComm.Get(cmd);	
					
					return dataset;
				}
				if(objPropAssign.condition == 7)
				{
					cmd.CommandType =CommandType.StoredProcedure;
					if(objPropAssign.rtncode == 1)
					{
						cmd.CommandText="sp_ListWaitingJobs_Company";
						prmSql =cmd.Parameters.Add("@cid",SqlDbType.Int);
						prmSql.Value =objPropAssign.cid;
						
						dataset =objDataComm.Get(cmd);
						return dataset;
					}
					if(objPropAssign.rtncode == 2)
					{
                        cmd.CommandText = "sp_departmentBasedOnClient";
						prmSql =cmd.Parameters.Add("@cid",SqlDbType.Int);
						prmSql.Value =objPropAssign.cid;

						dataset = objDataComm.Get(cmd);		
						return dataset;
					}					
				}
				if(objPropAssign.condition == 10)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_processingJob";
					dataset =objDataComm.Get(cmd);
					return dataset;
				}

				// rtncode 1, 2 or 3 picks the listing of all deleted jobs, a department's, or a
				// department's filtered by jobno. Any other rtncode runs sp_Delete_jobs through
				// Get and returns its rows.
				if(objPropAssign.condition == 100)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					if(objPropAssign.rtncode ==1)
					{
						cmd.CommandText="sp_Show_All_DeletedJobs";
						dataset = objDataComm.Get(cmd);
						return dataset;
					}
					if(objPropAssign.rtncode ==2)
					{
						cmd.CommandText="sp_Show_Dept_DeletedJobs";
						prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
						prmSql.Value =objPropAssign.cuid;						
						dataset = objDataComm.Get(cmd);	
						return dataset;
					}
					if(objPropAssign.rtncode ==3)
					{
						cmd.CommandText="sp_Show_SearchByJobno_DeletedJobs";
						prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
						prmSql.Value =objPropAssign.cuid;
						prmSql =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
						prmSql.Value =objPropAssign.jobno;
						dataset = objDataComm.Get(cmd);	
						return dataset;
					}
					
					cmd.CommandText="sp_Delete_jobs";
					dataset = objDataComm.Get(cmd);
					return dataset;
				}
				
				// rtncode 1 filters by userType; any other rtncode filters by the job id in jlid.
				if(objPropAssign.condition == 11)
				{
					if( objPropAssign.rtncode ==1)
					{
						cmd.CommandType=CommandType.StoredProcedure;
						cmd.CommandText="sp_ProcessingJobs_BasedOn_Status";
						prmSql =cmd.Parameters.Add("@utype",SqlDbType.Int);
						prmSql.Value =objPropAssign.userType;
						dataset = objDataComm.Get(cmd);
						return dataset;					
					}
					cmd.CommandType=CommandType.StoredProcedure;
					cmd.CommandText="sp_ProcessingJobs_BasedOnSelection";
					prmSql =cmd.Parameters.Add("@jlid",SqlDbType.Int);
					prmSql.Value =objPropAssign.jlid;
					dataset = objDataComm.Get(cmd);
					return dataset;
				}

				if(objPropAssign.condition == 0)
				{ 
					cmd.CommandType =CommandType.StoredProcedure;
					// eid, cid and cuid are sent as text through Convert.ToString, so 42 goes as
					// "42" in a VarChar parameter, while mark and status stay Int.
					if(objPropAssign.rtncode ==100) // reset with transcriptionist id
					{
						cmd.CommandText="sp_ListWaitingJobs_FinalMarch28";//condition==0  
						prmSql =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
						prmSql.Value =objPropAssign.jobno;
						prmSql =cmd.Parameters.Add("@mark",SqlDbType.Int);
						prmSql.Value =objPropAssign.mark;
						prmSql =cmd.Parameters.Add("@Eid",SqlDbType.VarChar,100);
						prmSql.Value =System.Convert.ToString(objPropAssign.eid);
						prmSql =cmd.Parameters.Add("@status",SqlDbType.Int);
						prmSql.Value =objPropAssign.status;
						prmSql =cmd.Parameters.Add("@cid",SqlDbType.VarChar,100);
						prmSql.Value =System.Convert.ToString(objPropAssign.cid);
						prmSql =cmd.Parameters.Add("@cuid",SqlDbType.VarChar,100);
						prmSql.Value =System.Convert.ToString(objPropAssign.cuid);

						dataset = objDataComm.Get(cmd);
						return dataset;
					}
					// Any other rtncode lists the waiting jobs without a filter.
					cmd.CommandText="sp_ListWaitingJobs";//condition==0				
					dataset = objDataComm.Get(cmd);
					return dataset;
				}
				if(objPropAssign.condition == 2)
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_processingJob";
					dataset =objDataComm.Get(cmd);
					return dataset;
				}
				if(objPropAssign.condition == 3) //For Reset
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText="sp_allotted_JobsForEmployee";
					prmSql =cmd.Parameters.Add("@lid",SqlDbType.Int);
					prmSql.Value =objPropAssign.lid;
					dataset =objDataComm.Get(cmd);
					return dataset;
				}
				return dataset;
			}
				
			catch(Exception ex)
			{
				throw ex;
			}			
		}

		/// <summary>
		/// Returns the rows of sp_searchJobs for the jobno text.
		/// </summary>
		public DataSet  BindGridViewJobsBySearch(PropertyMain objPropBind)
		{
		    DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlParameter prm;
			SqlDataAdapter dAObj=new SqlDataAdapter();			
			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_searchJobs";
				prm = cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
				prm.Value = objPropBind.jobno;
	
				dataset = objDataComm.Get(cmd);		

				return dataset;
			}	
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public void deleteJobs(PropertyMain objPropInsert)
		{
			SqlCommand cmd = new SqlCommand();
			try
			{
				SqlParameter prm;
				SqlDataAdapter dAObj=new SqlDataAdapter();
				
				cmd.CommandType =CommandType.StoredProcedure;
				if(objPropInsert.rtncode == 1)
				{
					cmd.CommandText ="sp_Update_deletedJobs";
				}
				else
				{
					cmd.CommandText ="sp_invalidJobs_delete";
				}
									
				prm =cmd.Parameters.Add("@jlid",SqlDbType.Int);
				prm.Value =objPropInsert.jlid;
				prm =cmd.Parameters.Add("@lid",SqlDbType.Int);
				prm.Value =objPropInsert.updatedUID;
					
				objDataComm.InsertUserDetails(cmd);					
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Import for the other spreadsheet layout. The headers are wrapped in non-breaking spaces
		/// (U+00A0), and lookups by those exact names fail on plain-space headers. Names arrive as
		/// "LAST, FIRST" and are split on commas. Results go into a new SET with the same tables as
		/// HTMLDataInsert.
		/// </summary>
		public DataSet getDataForInsertJobs(DataSet insDS, int objcid, int UID)
		{
			PropertyMain objPropJobs;
			DataSet objDataSet;
			int count;
			string[] strarr;
			char[] delimiter;
			ArrayList os;
			int nMiddleNameLength;
			int xj;
			try
			{
				objPropJobs = new PropertyMain();
				objDataSet = new DataSet();
				objDataSet = insDS;
				SET = new DataSet(); Dt = new DataTable(); Tab = new DataTable(); Tab1 = new DataTable();
				C = D = F = 0;
				col = new DataColumn(); col1 = new DataColumn(); col2 = new DataColumn();
				count = objDataSet.Tables[0].Rows.Count;
				rCount = 0;
				// Each pass sets cid, delstatus and updatedUID again on the reused objPropJobs
				// before it reads the row.
				for(int i=0 ;i<count;i++)
				{
					objPropJobs.rtncode = 1; //not used
					objPropJobs.cid = objcid;
					objPropJobs.delstatus = 3;
					objPropJobs.updatedUID = UID;
					// Header names here contain non-breaking spaces, while Date Of Dictation and
					// Length below are looked up with plain names. Each must match the sheet
					// exactly, or the row indexer throws and the import stops.
					objPropJobs.jobno = objDataSet.Tables[0].Rows[i]["\u00A0Job\u00A0Number\u00A0"].ToString();
					newlinremoved= objDataSet.Tables[0].Rows[i]["\u00A0Company\u00A0"].ToString().Trim();
					objPropJobs.company = newlinremoved;
					objPropJobs.record1 = "";
					objPropJobs.record2 = "";
					objPropJobs.record3 = "";
					objPropJobs.department = objDataSet.Tables[0].Rows[i]["\u00A0Dept#\u00A0"].ToString();
					// An empty dictation date means today at midnight. Otherwise the trimmed text
					// is parsed whole, and a value that does not parse stops the import.
					if (objDataSet.Tables[0].Rows[i]["Date Of Dictation"].ToString().Trim() == "")
					{
						objPropJobs.createtime = System.DateTime.Today;
					}
					else
					{
						objPropJobs.createtime = System.Convert.ToDateTime(objDataSet.Tables[0].Rows[i]["Date Of Dictation"].ToString().Trim());
					}
					id = objDataSet.Tables[0].Rows[i]["\u00A0Dictator\u00A0"].ToString().ToUpper();
					// The text is upper-cased but not trimmed, so a cell of spaces is not equal to
					// "". It goes on to the split and leaves every name part empty after Trim.
					if(id =="")
					{
						objPropJobs.firstName ="";								
						objPropJobs.lastName ="";
						objPropJobs.middlename="";							
					}
					else // to take firstname & lastname
					{
						try
						{
							// The name is split on commas; the first part becomes the last name
							// and the last part the first name. "A, B" gives lastName A and
							// firstName B. "A, B, C" gives lastName A, middlename " B" with a
							// leading space, and firstName C. Text with no comma goes wholly into
							// lastName.
							delimiter = new char[] {','};
							strarr = id.Split(delimiter); 
							os = new ArrayList(strarr);
							if(os.Count == 1)
							{										
								objPropJobs.lastName =strarr[0].Trim();
								objPropJobs.firstName = "";
								objPropJobs.middlename="";
							}
							if(os.Count == 2)
							{
								objPropJobs.firstName =strarr[1].Trim();								
								objPropJobs.lastName =strarr[0].Trim();
								objPropJobs.middlename = "";
							}
							else if(os.Count >2)
							{
								nMiddleNameLength = strarr.Length;
								for(xj=0; xj<=strarr.Length; xj++)
								{
									if(xj == 0)
									{
										objPropJobs.lastName =strarr[xj].Trim();
									}
									if( xj > 0 && xj < nMiddleNameLength-1)
									{
										for(int j= 1; j < nMiddleNameLength-1; j++)
										{
											midName = midName + " " + strarr[j].Trim();
										}
										objPropJobs.middlename =midName;	
										midName ="";
									}
									if(xj == nMiddleNameLength-1)
									{
										objPropJobs.firstName =strarr[nMiddleNameLength-1].Trim();					
									}
								}								
							}
							os.Clear();
						}
						catch(Exception ex)
						{
							throw ex;
						}
					}
					// Unlike in HTMLDataInsert, an empty or non-numeric Length does not stop the
					// import; the job gets length 1 instead.
					try
					{
						objPropJobs.length = float.Parse(objDataSet.Tables[0].Rows[i]["Length"].ToString());
					}
					catch(Exception)
					{
						objPropJobs.length = 1;
					}
					try
					{   
						// Status codes are handled as in HTMLDataInsert, but rows are read by this
						// sheet's column positions: 0 for the job number and 2 for the dictator.
						int r = insertJobs(objPropJobs);
						if(r == 1 || r == 2)
						{
							rCount++;
						}
						if(r == 5)
						{
							DataRow rowDept = Tab.NewRow(); // for  duplicate department
							if( F == 0 )
							{
								col.ColumnName = "Department";
								Tab.Columns.Add( col);
								F++;
							}
							// The department list again takes the Company text, and a row whose
							// Company is empty is built but not added.
							string company = objDataSet.Tables[0].Rows[i]["\u00A0Company\u00A0"].ToString();
							rowDept["Department"] = objDataSet.Tables[0].Rows[i]["\u00A0Company\u00A0"].ToString();
							if (company != "")
							{
								Tab.Rows.Add(rowDept);
							}
						}
						if(r == 4)  //for duplicate jonos
						{																																
							DataRow r1 = Dt.NewRow();
                            
							if( C == 0 )
							{
								col1.ColumnName = "Jobnumber";	
								Dt.Columns.Add( col1);
								C++;
							}								
							r1["JobNumber"] = objDataSet.Tables[0].Rows[i][0].ToString();
							Dt.Rows.Add(r1);
						}
						if(r ==3)  //for duplicate Dictator
						{
							DataRow r3 = Tab1.NewRow(); // for dupliccate dictators
							if( D == 0 )
							{
								col2.ColumnName = "Dictator";
								Tab1.Columns.Add( col2);
								D++;
							}
							r3["Dictator"] = objDataSet.Tables[0].Rows[i][2].ToString();
							Tab1.Rows.Add(r3);                                
						}
					}
					catch(Exception ex)
					{
						// Only the duplicate-job-number and NULL CUID texts are handled here. The
						// missing @fname text that HTMLDataInsert lists as a dictator is rethrown,
						// and it stops this import.
						if(ex.Message == "Violation of UNIQUE KEY constraint 'UQ_joblist_jobno'. Cannot insert duplicate key in object 'JobList'.\r\nThe statement has been terminated.")
						{
							DataRow rowJob = Dt.NewRow();
							if( C == 0 )
							{
								col1.ColumnName = "Jobnumber";	
								Dt.Columns.Add( col1);
								C++;
							}
							rowJob["JobNumber"] = objDataSet.Tables[0].Rows[i][0].ToString();
							Dt.Rows.Add(rowJob);
						}
						else if(ex.Message =="Cannot insert the value NULL into column 'CUID', table 'alradex.dbo.JobList'; column does not allow nulls. INSERT fails.\r\nThe statement has been terminated.")
						{
							DataRow rowDept = Tab.NewRow(); // for  duplicate department
							if( F == 0 )
							{
								col.ColumnName = "Department";
								Tab.Columns.Add( col);
								F++;
							}
							// Position 4 supplies the listed value here.
							rowDept["Department"] = objDataSet.Tables[0].Rows[i][4].ToString();
							Tab.Rows.Add(rowDept);
						}
						else
						{
							throw ex;
						}
					}
				}
				// The result tables are assembled exactly as at the end of HTMLDataInsert.
				Dt.TableName ="Job";
				SET.Tables.Add(Dt);

				if(Tab.Columns["Department"] !=null)
				{
					Tab = SelectDistinct("Dept",Tab, "Department");
					SET.Tables.Add(Tab);
				}
				else
				{
					Tab.TableName ="Dept";
					SET.Tables.Add(Tab);
				}
				if(Tab1.Columns["Dictator"] != null )
				{
					Tab1 = SelectDistinct("Dicta",Tab1, "Dictator");
					SET.Tables.Add(Tab1);
				}
				else
				{
					Tab1.TableName ="Dicta";
					SET.Tables.Add(Tab1);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return SET;
		}

		public void DuplicateJobs(PropertyMain objPropJobs)
		{
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="Sp_Create_Duplicate_Jobs"  ;
				prmSql = cmd.Parameters.Add("@rowCount",SqlDbType.Int);
				prmSql.Value=objPropJobs.mark;
				prmSql =cmd.Parameters.Add("@jlid",SqlDbType.Int);
				prmSql.Value =objPropJobs.jlid;
				prmSql =cmd.Parameters.Add("@lid",SqlDbType.Int);
				prmSql.Value =objPropJobs.lid;
				
				objDataComm.InsertUserDetails(cmd);				
                
			}
			catch(Exception ex)
			{				
				// An exception whose message is exactly this doubled unique-key text is ignored,
				// and the method returns normally. A single violation message, or any other text,
				// is rethrown.
				if(ex.Message == "Violation of UNIQUE KEY constraint 'UQ_joblist_jobno'. Cannot insert duplicate key in object 'JobList'.\r\nViolation of UNIQUE KEY constraint 'UQ_joblist_jobno'. Cannot insert duplicate key in object 'JobList'.\r\nThe statement has been terminated.\r\nThe statement has been terminated.")
				{
				}
				else
				{
					throw ex;
				}
			}
		}
		/// <summary>
		/// rtncode 1 searches through sp_JobNo_BySearchFor_DeleteJobs and any other value through
		/// sp_JobNo_BySearch; both take jobno.
		/// </summary>
		public DataSet BindGridViewBySerch(PropertyMain objPropBind)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlParameter prm;
			SqlDataAdapter dAObj=new SqlDataAdapter();
		
			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				if(objPropBind.rtncode == 1)
				{
					cmd.CommandText = "sp_JobNo_BySearchFor_DeleteJobs";
				}
				else
				{
					cmd.CommandText = "sp_JobNo_BySearch";
				}
				prm =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
				prm.Value = objPropBind.jobno;
			
				dataset = objDataComm.Get(cmd);
				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public DataSet EmployeesBySerch(PropertyMain objPropBind)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlParameter prm;
			SqlDataAdapter dAObj=new SqlDataAdapter();
		
			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_Assign_EmployeeBySearch";
				prm =cmd.Parameters.Add("@uid",SqlDbType.VarChar,100);
				prm.Value = objPropBind.userid;
				prm =cmd.Parameters.Add("@umode",SqlDbType.VarChar,100);
				prm.Value = objPropBind.shortname;
			
				dataset = objDataComm.Get(cmd);
				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	
		/// <summary>
		/// A query runs only when condition is 100 and rtncode is 32; every other combination
		/// returns the empty DataSet created at the start.
		/// </summary>
		public DataSet SearchByJobwithDepartment(PropertyMain objPropBind)
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlParameter prm;
			SqlDataAdapter dAObj=new SqlDataAdapter();			
			try
			{
				cmd.CommandType = CommandType.StoredProcedure;
				if( objPropBind.condition ==100) // for delete screen 
				{
					if( objPropBind.rtncode == 32)
					{ 
						
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandText = "sp_retroJobs_Jobno_Department";
						prmSql=cmd.Parameters.Add("@cuid",SqlDbType.Int);
						prmSql.Value =objPropBind.cuid;
						prm = cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
						prm.Value = objPropBind.jobno;
		
						dataset = objDataComm.Get(cmd);					
					}
				}
				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sets the mode in userMode for the login lid through sp_change_usermode.
		/// </summary>
		public void changeUserMode(PropertyMain objPropAssign)
		{
			try
			{
				SqlCommand cmd =new SqlCommand();
				cmd.CommandType=CommandType.StoredProcedure;
				cmd.CommandText="sp_change_usermode";

				prmSql =cmd.Parameters.Add("@umode",SqlDbType.Int);
				prmSql.Value =objPropAssign.userMode;
				prmSql =cmd.Parameters.Add("@lid",SqlDbType.Int);
				prmSql.Value =objPropAssign.lid;
				
				objDataComm.InsertUserDetails(cmd);
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Returns the rows of sp_allJobs without any filter.
		/// </summary>
		public DataSet BindGridView()
		{
			DataSet dataset = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlDataAdapter dAObj=new SqlDataAdapter();

			try 
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_allJobs";
				dataset =objDataComm.Get(cmd);
				return dataset;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Inserts one job through sp_insertJoblistDr with cuid, jobno, diid and the acting user,
		/// and returns nothing to the caller.
		/// </summary>
		public void insertDrUploadJobs(PropertyMain objPropJobs)
		{
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText="sp_insertJoblistDr"  ;
				prmSql =cmd.Parameters.Add("@cuid",SqlDbType.Int);
				prmSql.Value =objPropJobs.cuid;
				prmSql =cmd.Parameters.Add("@jobno",SqlDbType.VarChar,100);
				prmSql.Value =objPropJobs.jobno;
				prmSql =cmd.Parameters.Add("@diid",SqlDbType.Int);
				prmSql.Value =objPropJobs.diid;
				prmSql =cmd.Parameters.Add("@updatedId",SqlDbType.Int);
				prmSql.Value =objPropJobs.updatedUID;		
							
				objDataComm.InsertUserDetails(cmd);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
