EN	LOCALHOST	II	P			II	ii_real_pw	ii_test_pw	ii_link_pw	
