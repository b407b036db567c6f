<?xml version="1.0" encoding="utf-8"?>
<!-- The Data tab's report: a simulation (Simulation.SaveToString()) as an HTML page of its
     objects and observatories. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" />

  <xsl:template match="/Simulation">
    <html>
      <head>
        <title><xsl:value-of select="Name" /></title>
        <style type="text/css">
          body { font-family: Tahoma, Arial, sans-serif; font-size: 10pt; }
          table { border-collapse: collapse; margin-bottom: 1em; }
          th, td { border: 1px solid #999; padding: 2px 6px; text-align: left; }
          th { background: #ddd; }
        </style>
      </head>
      <body>
        <h1><xsl:value-of select="Name" /></h1>
        <p><xsl:value-of select="Description" /></p>
        <table>
          <tr><th>Observation type</th><td><xsl:value-of select="ObservationType" /></td></tr>
          <tr><th>Start (UTC)</th><td><xsl:value-of select="StartDateTime" /></td></tr>
          <tr><th>Created (UTC)</th><td><xsl:value-of select="CreatedDateTime" /></td></tr>
          <tr><th>Last updated (UTC)</th><td><xsl:value-of select="LastUpdatedDateTime" /></td></tr>
          <tr><th>Version</th><td><xsl:value-of select="Version" /></td></tr>
        </table>

        <h2>Astronomical Objects (<xsl:value-of select="count(AstronomicalObjects/AstronomicalObject)" />)</h2>
        <table>
          <tr>
            <th>ID</th><th>Name</th><th>Type</th><th>Constellation</th><th>Position type</th>
            <th>Right ascension</th><th>Declination</th><th>Magnitude</th><th>Speed</th><th>Distance</th><th>Color</th>
          </tr>
          <xsl:for-each select="AstronomicalObjects/AstronomicalObject">
            <tr>
              <td><xsl:value-of select="ID" /></td>
              <td><xsl:value-of select="Name" /></td>
              <td><xsl:value-of select="AstronomicalObjectType" /></td>
              <td><xsl:value-of select="Constellation" /></td>
              <td><xsl:value-of select="PositionType" /></td>
              <td><xsl:value-of select="Position/RightAscension" /></td>
              <td><xsl:value-of select="Position/Declination" /></td>
              <td><xsl:value-of select="Magnitude" /></td>
              <td><xsl:value-of select="Speed" /></td>
              <td><xsl:value-of select="Distance" /><xsl:text> </xsl:text><xsl:value-of select="DistanceUnit" /></td>
              <td><xsl:value-of select="RepresentationColor" /></td>
            </tr>
          </xsl:for-each>
        </table>

        <h2>Observatories (<xsl:value-of select="count(Observatories/Observatory)" />)</h2>
        <table>
          <tr>
            <th>ID</th><th>Name</th><th>Location</th><th>Latitude</th><th>Longitude</th><th>UTC offset</th>
            <th>Altitude</th><th>Azimuth</th><th>View angle</th><th>Positionable</th><th>Tracking</th><th>Web site</th>
          </tr>
          <xsl:for-each select="Observatories/Observatory">
            <tr>
              <td><xsl:value-of select="ID" /></td>
              <td><xsl:value-of select="Name" /></td>
              <td><xsl:value-of select="Address/City" />, <xsl:value-of select="Address/Country" /></td>
              <td><xsl:value-of select="Coordinates/Latitude" /></td>
              <td><xsl:value-of select="Coordinates/Longitude" /></td>
              <td><xsl:value-of select="UTCOffset" /></td>
              <td><xsl:value-of select="Altazimuth/Altitude" /></td>
              <td><xsl:value-of select="Altazimuth/Azimuth" /></td>
              <td><xsl:value-of select="ViewAngle" /></td>
              <td><xsl:value-of select="IsPositionable" /></td>
              <td><xsl:value-of select="AstronomicalObjectBeingTracked" /></td>
              <td><xsl:value-of select="Url" /></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
