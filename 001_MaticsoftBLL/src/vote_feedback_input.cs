using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// vote_feedback_input
	/// </summary>
	public class vote_feedback_input
	{
		private readonly Maticsoft.DAL.vote_feedback_input dal=new Maticsoft.DAL.vote_feedback_input();
		public vote_feedback_input()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.vote_feedback_input model)
		{
			dal.Add(model);
		}

		#endregion  BasicMethod
	}
}
