using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class ScraperConfig
{
	/// <summary>
	/// A plain delegate field, not an event. It is called on whichever thread failed, which may be
	/// a timer thread.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public Action<ScraperConfig, ScraperConfig.SettingsEventArgs> ErrorRaised;

	private string usernameValue = string.Empty;

	private string passwordValue = string.Empty;

	private string encodingValue = "gbk";

	private int intervalMsValue = 1000;

	private string emailRegexValue = "((?=[\\x21-\\x7e]+)[^A-Za-z0-9])?\\w+@(\\w+\\.)+[a-z]+(?![\\w\\.])";

	private bool isRunning = false;

	private string status = null;

	private string cookieValue = string.Empty;

	private string proxyValue = string.Empty;

	/// <summary>
	/// Runtime list only; the persisted setting is the proxy string.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public List<WebProxy> Proxies = new List<WebProxy>();

	private string scraperEntryUrlValue = "https://cs.1688.com/offer/search.html?keywords=%E5%8C%86%E5%A5%B4%E5%88%A9%E5%8E%BF%E5%9F%8E%E5%8C%BA%E6%B3%B0%E5%8D%8E%E5%84%BF%E7%AB%A5%E7%94%A8%E5%93%81%E5%8E%82&spm=a260k.home2025.searchbox.0&clicktitle=%E5%8C%86%E5%A5%B4%E5%88%A9%E5%8E%BF%E5%9F%8E%E5%8C%BA%E6%B3%B0%E5%8D%8E%E5%84%BF%E7%AB%A5%E7%94%A8%E5%93%81%E5%8E%82%0A%09%09&type=wangpu";

	private int scraperMaxUrlLevelValue = 5;

	private int scraperMaxThreadsValue = 2;

	private bool scraperAllowCrossSiteValue = false;

	private string listPageUrlValue = "https://m.1688.com/winport/fc5e9fc9da1a43c68aa23603f64ff893.html?spm=a260k.04545386.simserp.7";

	private string listPageMethodValue = "get";

	private int listPageBeginPageNumValue = 1;

	private int listPageEndPageNumValue = 100;

	private string detailPageUrlValue = "https://detail.1688.com/offer/$2.html";

	private bool detailPageRedirectValue = false;

	private string detailPageRedirectUrlValue = "";

	private int scraper2MaxThreadsValue = 2;

	private System.Timers.Timer saveTimer;

	private bool dirty = false;

	/// <summary>
	/// The settings file sits next to the executable, so that folder must be writable for saves to
	/// succeed.
	/// </summary>
	private string configPath = Path.Combine(Application.StartupPath, "app.config");

	public class SettingsEventArgs : EventArgs
	{
	}

	public sealed class SettingsErrorEventArgs : ScraperConfig.SettingsEventArgs
	{
		public Exception Error;

		public string Message;
	}

	public string username
	{
		get
		{
			return this.usernameValue;
		}
		set
		{
			this.usernameValue = value;
			this.MarkDirty();
		}
	}

	public string password
	{
		get
		{
			return this.passwordValue;
		}
		set
		{
			this.passwordValue = value;
			this.MarkDirty();
		}
	}

	public string encoding
	{
		get
		{
			return this.encodingValue;
		}
		set
		{
			this.encodingValue = value;
			this.MarkDirty();
		}
	}

	public int intervalMs
	{
		get
		{
			return this.intervalMsValue;
		}
		set
		{
			this.intervalMsValue = value;
			this.MarkDirty();
		}
	}

	public string emailRegex
	{
		get
		{
			return this.emailRegexValue;
		}
		set
		{
			this.emailRegexValue = value;
			this.MarkDirty();
		}
	}

	/// <summary>
	/// IsRunning and Status are runtime state and are never written to the config file.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public bool IsRunning
	{
		get
		{
			return this.isRunning;
		}
		set
		{
			this.isRunning = value;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string Status
	{
		get
		{
			return this.status;
		}
		set
		{
			this.status = value;
		}
	}

	public string cookie
	{
		get
		{
			return this.cookieValue;
		}
		set
		{
			this.cookieValue = value;
			this.MarkDirty();
		}
	}

	public string proxy
	{
		get
		{
			return this.proxyValue;
		}
		set
		{
			this.proxyValue = value;
			this.MarkDirty();
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public WebProxy RandomProxy
	{
		get
		{
			WebProxy result = null;
			// Locking the list lets other threads change it while a proxy is picked. The result is
			// null when the list is empty.
			lock (this.Proxies)
			{
				if (this.Proxies != null && this.Proxies.Count > 0)
				{
					int index = CryptoHelper.RandomSource.Next(this.Proxies.Count);
					result = this.Proxies[index];
				}
			}
			return result;
		}
	}

	public string scraperEntryUrl
	{
		get
		{
			return this.scraperEntryUrlValue;
		}
		set
		{
			this.scraperEntryUrlValue = value;
			this.MarkDirty();
		}
	}

	public int scraperMaxUrlLevel
	{
		get
		{
			return this.scraperMaxUrlLevelValue;
		}
		set
		{
			this.scraperMaxUrlLevelValue = value;
			this.MarkDirty();
		}
	}

	public int scraperMaxThreads
	{
		get
		{
			return this.scraperMaxThreadsValue;
		}
		set
		{
			this.scraperMaxThreadsValue = value;
			this.MarkDirty();
		}
	}

	public bool scraperAllowCrossSite
	{
		get
		{
			return this.scraperAllowCrossSiteValue;
		}
		set
		{
			this.scraperAllowCrossSiteValue = value;
			this.MarkDirty();
		}
	}

	public string listPageUrl
	{
		get
		{
			return this.listPageUrlValue;
		}
		set
		{
			this.listPageUrlValue = value;
			this.MarkDirty();
		}
	}

	public string listPageMethod
	{
		get
		{
			return this.listPageMethodValue;
		}
		set
		{
			this.listPageMethodValue = value;
			this.MarkDirty();
		}
	}

	public int listPageBeginPageNum
	{
		get
		{
			return this.listPageBeginPageNumValue;
		}
		set
		{
			this.listPageBeginPageNumValue = value;
			this.MarkDirty();
		}
	}

	public int listPageEndPageNum
	{
		get
		{
			return this.listPageEndPageNumValue;
		}
		set
		{
			this.listPageEndPageNumValue = value;
			this.MarkDirty();
		}
	}

	public string detailPageUrl
	{
		get
		{
			return this.detailPageUrlValue;
		}
		set
		{
			this.detailPageUrlValue = value;
			this.MarkDirty();
		}
	}

	public bool detailPageRedirect
	{
		get
		{
			return this.detailPageRedirectValue;
		}
		set
		{
			this.detailPageRedirectValue = value;
			this.MarkDirty();
		}
	}

	public string detailPageRedirectUrl
	{
		get
		{
			return this.detailPageRedirectUrlValue;
		}
		set
		{
			this.detailPageRedirectUrlValue = value;
			this.MarkDirty();
		}
	}

	public int scraper2MaxThreads
	{
		get
		{
			return this.scraper2MaxThreadsValue;
		}
		set
		{
			this.scraper2MaxThreadsValue = value;
			this.MarkDirty();
		}
	}

	public void Start()
	{
		// Load runs before the timer exists, so no save can overlap loading.
		this.Load();
		this.saveTimer = new System.Timers.Timer(60000.0);
		this.saveTimer.AutoReset = true;
		this.saveTimer.Enabled = true;
		// Subscribing after enabling is fine because the first tick comes 60 000 ms later.
		this.saveTimer.Elapsed += this.OnSaveTimerElapsed;
	}

	/// <summary>
	/// Start must run first, or saveTimer is null here. The final Save writes pending changes that
	/// the disabled timer would no longer flush.
	/// </summary>
	public void Stop()
	{
		this.saveTimer.Enabled = false;
		this.Save();
	}

	private void Load()
	{
		if (File.Exists(this.configPath))
		{
			try
			{
				// PopulateObject assigns through the public setters, so every loaded value calls
				// MarkDirty and the first timer tick rewrites the file even when nothing changed.
				JsonConvert.PopulateObject(File.ReadAllText(this.configPath), this);
			}
			catch (Exception ex)
			{
				this.RaiseError(ex, "读取APP配置失败!");
			}
		}
	}

	public void MarkDirty()
	{
		this.dirty = true;
	}

	private void OnSaveTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
	{
		this.Save();
	}

	/// <summary>
	/// Synchronized locks this instance so a timer tick and Stop never write the file at once. The
	/// flag is cleared before writing, so a failed write is not retried until some setter marks the
	/// object dirty again.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	private void Save()
	{
		if (this.dirty)
		{
			this.dirty = false;
			try
			{
				string contents = JsonConvert.SerializeObject(this);
				File.WriteAllText(this.configPath, contents);
			}
			catch (Exception ex)
			{
				this.RaiseError(ex, "保存APP配置失败!");
			}
		}
	}

	private void RaiseError(Exception error, string message)
	{
		if (this.ErrorRaised != null)
		{
			this.ErrorRaised(this, new ScraperConfig.SettingsErrorEventArgs
			{
				Error = error,
				Message = message
			});
		}
	}
}
