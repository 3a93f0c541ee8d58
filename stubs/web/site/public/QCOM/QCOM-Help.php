<!-- Stand-in for the QCOM online help page, served by stubs/web/QCOM_WebStandIn.py -->
<html><head><title>QCOM Help</title></head>
<body><h1>QCOM Help</h1>
<p>QCOM reads, logs, graphs and tests QCOM transducer modules over USB.</p>
<ul><li>Readout: start and stop sampling per unit or for all units.</li>
<li>Utilities: data logging, coefficient files, hex files and CSV conversions.</li>
<li>Testing: run the module and transducer test suites.</li>
<li>Help: About, this page, the support log, and the software update check.</li></ul></body></html>
