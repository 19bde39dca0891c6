/*
 * Business-layer access to promotional link and ad-slot records, forwarding most calls to one
 * data-access object and mapping query rows into models. Getimg is the exception: it is static,
 * queries the Location table directly through DbHelperSQL, and builds HTML for the ads that are
 * visible and in date range for slot 2. It needs no instance and does not share the data-access
 * object.
 */
namespace Maticsoft.BLL
{
	using global::System;
	using global::System.Data;
	using global::System.Collections.Generic;
	using Maticsoft.Model;
    using Maticsoft.DBUtility;
	///<summary>
	///推广链接
	///</summary>
	public class Location
	{
		/// <summary>
		/// Every instance method uses this data-access object; Getimg bypasses it.
		/// </summary>
		private readonly Maticsoft.DAL.Location dal=new Maticsoft.DAL.Location();
		public Location()
		{}
        #region  BasicMethod

		///<summary>
		///是否存在该记录
		///</summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		///<summary>
		///增加一条数据
		///</summary>
		public int Add(Maticsoft.Model.Location model)
		{
			return dal.Add(model);
		}
		///<summary>
		///更新一条数据
		///</summary>
		public void Update(Maticsoft.Model.Location model)
		{
			dal.Update(model);
		}
		///<summary>
		///删除一条数据
		///</summary>
		public void Delete(int id)
		{
			
			dal.Delete(id);
		}

        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public Maticsoft.Model.Location GetModel(int id)
        {
            
            return dal.GetModel(id);
        }

        ///<summary>
        ///得到一个对象实体，从缓存中
        ///</summary>
        public Maticsoft.Model.Location GetModelByCache(int id)
        {
			
			// The key is "LocationModel-" plus the id. Only a non-null model is cached, for the
			// "ModelCache" minutes setting; a failure inside the try is swallowed and may return
			// null.
			string CacheKey = "LocationModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.Location)objModel;
        }

        /// <summary>
        /// 获取底部广告（左侧）
        /// </summary>
        public static string Getimg()
        {
            string imgpub = "";
            // Converting to varchar(10) with style 120 keeps only the yyyy-mm-dd part, so an ad
            // runs from its begin date through its end date inclusive, whatever the time of day.
            // Results are ordered by height descending.
            DataSet ds=DbHelperSQL.Query("select * from Location where location='2' and visibility='1' and (convert(varchar(10),begintime,120)<=convert(varchar(10),getdate(),120) and convert(varchar(10),endtime,120)>=convert(varchar(10),getdate(),120)) order by height desc");          
                     // With no matching rows the method returns an empty string.
                     if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                        {
                            // Each ad is wrapped in three nested divs, closed together after its
                            // content.
                            imgpub += "<div class=\"sbox side-business\">";
                            imgpub += "<div class=\"sbox-content\">";
                            imgpub += "<div class=\"tip\">";
                            if (ds.Tables[0].Rows[k]["image"].ToString() != "")
                            {
                                // With an image set, the type column must hold a number, or
                                // Convert.ToInt32 throws. Type 0 renders the description plus the
                                // image linked to pageurl, type 1 renders a Flash embed, and any
                                // other type leaves the box empty.
                                if (Convert.ToInt32(ds.Tables[0].Rows[k]["type"].ToString()) == 0)
                                {
                                    imgpub += ds.Tables[0].Rows[k]["decpriction"].ToString();
                                    imgpub = imgpub + "<a href='" + ds.Tables[0].Rows[k]["pageurl"].ToString() + "'  target='_blank'><img src='" + ds.Tables[0].Rows[k]["image"].ToString() + "'></a>";
                                }
                                else if (Convert.ToInt32(ds.Tables[0].Rows[k]["type"].ToString()) == 1)
                                {
                                    imgpub += ds.Tables[0].Rows[k]["decpriction"].ToString();
                                    // For type 1, a non-empty pageurl is used as the embed source;
                                    // otherwise the image path is used.
                                    if (ds.Tables[0].Rows[k]["pageurl"].ToString() != "" && ds.Tables[0].Rows[k]["pageurl"].ToString()!=null)
                                    {
                                        imgpub = imgpub + "<embed src='" + ds.Tables[0].Rows[k]["pageurl"].ToString() + "' quality='high'  align='middle' allowScriptAccess='sameDomain' type='application/x-shockwave-flash'></embed>";
                                    }
                                    else
                                    {
                                        imgpub = imgpub + "<embed src='" + ds.Tables[0].Rows[k]["image"].ToString() + "' quality='high'  align='middle' allowScriptAccess='sameDomain' type='application/x-shockwave-flash'></embed>";
                                    }
                                }
                            }

                            else
                            {
                                // Rows without an image show their description followed by the
                                // location name as text.
                                imgpub += ds.Tables[0].Rows[k]["decpriction"].ToString();
                                imgpub += ds.Tables[0].Rows[k]["locationname"].ToString();
                            }
                            imgpub += "</div></div></div>";
                        }
                    }
                return imgpub;
        }

        ///<summary>
		///获得数据列表
		///</summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		///<summary>
		///获得前几行数据
		///</summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Location> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		
		///<summary>
		///获得一个数据
		///</summary>
        public Maticsoft.Model.Location Getlocation(int location)
		{
			
			// Looks up a single record by its location value through the data layer and returns
			// that result, which may be null.
			return dal.Getlocation(location);
		}



		///<summary>
		///获得数据列表
		///</summary>
		public List<Maticsoft.Model.Location> DataTableToList(DataTable dt)
		{
			// An empty table gives an empty list.
			List<Maticsoft.Model.Location> modelList = new List<Maticsoft.Model.Location>();
			int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
			{
				Maticsoft.Model.Location model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.Location();
					// Null numeric and date cells turn into "" and are skipped, keeping defaults;
					// non-numeric text makes Parse throw.
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					model.locationname=dt.Rows[n]["locationname"].ToString();
					model.pageurl=dt.Rows[n]["pageurl"].ToString();
					model.image=dt.Rows[n]["image"].ToString();
					if(dt.Rows[n]["location"].ToString()!="")
					{
						model.location=int.Parse(dt.Rows[n]["location"].ToString());
					}
					if(dt.Rows[n]["createdate"].ToString()!="")
					{
						model.createdate=DateTime.Parse(dt.Rows[n]["createdate"].ToString());
					}
					if(dt.Rows[n]["visibility"].ToString()!="")
					{
					model.visibility=int.Parse(dt.Rows[n]["visibility"].ToString());
					}
					if(dt.Rows[n]["type"].ToString()!="")
					{
						model.type=int.Parse(dt.Rows[n]["type"].ToString());
					}
					// width and height are kept as strings, copied with DBNull turning into "".
					model.width=dt.Rows[n]["width"].ToString();
					model.height=dt.Rows[n]["height"].ToString();
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Forwards an empty filter string to GetList, which passes it to the data layer.
			return GetList("");
		}


		#endregion  BasicMethod
	}
}
