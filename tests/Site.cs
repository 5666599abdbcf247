using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

namespace DoubleListBoxControl.Tests
{
	/// <summary>
	/// A folder of pages served by example/run (fastcgi-mono-server4 behind nginx) on its own
	/// loopback ports, with the form posts and HTML readings that the tests use.
	/// </summary>
	public sealed class Site : IDisposable
	{
		private Process	_server;
		private string	_url;

		#region Constructor

		public Site( string folder, int port, string probePage )
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while( !File.Exists( Path.Combine( root, "example/run" ) ) )
			{
				root = Path.GetDirectoryName( root.TrimEnd( '/' ) );
			}
			ProcessStartInfo start = new ProcessStartInfo( "bash", "example/run " + folder );
			start.WorkingDirectory = root;
			start.UseShellExecute = false;
			start.EnvironmentVariables[ "PORT" ] = port.ToString();
			start.EnvironmentVariables[ "FASTCGI_PORT" ] = ( port + 1000 ).ToString();
			this._server = Process.Start( start );
			this._url = "http://127.0.0.1:" + port + "/";
			// The first request also compiles the page, so the host is ready once the probe page answers.
			try
			{
				for( int tries = 0; ; tries++ )
				{
					try
					{
						this.Get( probePage );
						return;
					}
					catch( WebException ) when( tries < 240 && !this._server.HasExited )
					{
						Thread.Sleep( 500 );
					}
				}
			}
			catch
			{
				this.Dispose();
				throw;
			}
		}

		#endregion
		#region Methods

		public string Get( string page )
		{
			using( WebClient client = new WebClient() )
			{
				return client.DownloadString( this._url + page );
			}
		}

		/// <summary>
		/// Posts back the form of an earlier response with its hidden fields, where the name, value
		/// pairs in fields add to them or take their place.
		/// </summary>
		public string Post( string page, string html, params string[] fields )
		{
			List<string>	body	= new List<string>();
			List<string>	names	= new List<string>();
			for( int i = 0; i < fields.Length; i += 2 )
			{
				names.Add( fields[ i ] );
				body.Add( HttpUtility.UrlEncode( fields[ i ] ) + "=" + HttpUtility.UrlEncode( fields[ i + 1 ] ) );
			}
			foreach( Match m in Regex.Matches( html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"" ) )
			{
				if( !names.Contains( m.Groups[ 1 ].Value ) )
				{
					body.Add( m.Groups[ 1 ].Value + "=" + HttpUtility.UrlEncode( m.Groups[ 2 ].Value ) );
				}
			}
			using( WebClient client = new WebClient() )
			{
				client.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
				return client.UploadString( this._url + page, String.Join( "&", body ) );
			}
		}

		/// <summary>
		/// The option values of the select element with this id, joined with commas, each
		/// highlighted one followed by "*".
		/// </summary>
		public static string List( string html, string id )
		{
			string select = Regex.Match( html, "<select[^>]* id=\"" + id + "\".*?</select>", RegexOptions.Singleline ).Value;
			Assert.NotEqual( String.Empty, select );
			List<string> options = new List<string>();
			foreach( Match m in Regex.Matches( select, "<option( selected=\"selected\")? value=\"([^\"]*)\"" ) )
			{
				options.Add( m.Groups[ 2 ].Value + ( m.Groups[ 1 ].Success ? "*" : "" ) );
			}
			return String.Join( ",", options );
		}

		public static string Span( string html, string id )
		{
			return Regex.Match( html, "<span id=\"" + id + "\"[^>]*>(.*?)</span>" ).Groups[ 1 ].Value;
		}

		public void Dispose()
		{
			Process.Start( "kill", "-TERM " + this._server.Id ).WaitForExit();
			this._server.WaitForExit( 20000 );
		}

		#endregion
	}

	/// <summary>
	/// The example and the test pages, each served once for all the tests in the "host" collection.
	/// </summary>
	public sealed class Hosts : IDisposable
	{
		public readonly Site Example;
		public readonly Site Pages;

		public Hosts()
		{
			this.Example = new Site( "example", 18080, "Default.aspx" );
			try
			{
				this.Pages = new Site( "tests/pages", 18081, "Events.aspx" );
			}
			catch
			{
				this.Example.Dispose();
				throw;
			}
		}

		public void Dispose()
		{
			this.Example.Dispose();
			this.Pages.Dispose();
		}
	}

	[ CollectionDefinition( "host" ) ]
	public class HostCollection : ICollectionFixture<Hosts>
	{
	}
}
